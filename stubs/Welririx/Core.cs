// Stand-in for the Welririx framework: its Result, as this module uses it.
using System;

namespace Welririx.Core
{
	/// <summary>
	/// The outcome of an operation: a success, or a failure with its message.
	/// </summary>
	public class Result
	{
		private readonly string m_message;

		private Result(string message)
		{
			m_message = message;
		}

		public static Result Success
		{
			get { return new Result(null); }
		}

		public static Result Failure(string message)
		{
			return new Result(message ?? String.Empty);
		}

		public bool IsSuccess
		{
			get { return m_message == null; }
		}

		public bool HasFailed
		{
			get { return m_message != null; }
		}

		public string Message
		{
			get { return m_message; }
		}

		/// <summary>
		/// Keeps the first failure with its message; two successes give a success.
		/// </summary>
		public static Result operator +(Result first, Result second)
		{
			return first.HasFailed ? first : second;
		}
	}
}

namespace Welririx.Core.Descriptors
{
	/// <summary>
	/// Stand-in: the applets import this namespace and take nothing from it.
	/// </summary>
	public class DescriptorsPlaceholder
	{
	}
}

namespace Welririx.Core.Data
{
	public enum OrderByDirection
	{
		Ascending,
		Descending
	}
}

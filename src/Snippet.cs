/*
 * Maps one row of the snippet table to an object and runs its SQL through SnippetsDatabase.Run,
 * whose values bind in order as @p0, @p1 and on. LoadByKey, Update and Delete act on the row of
 * SnippetKey and fail with NotFound's message when no row matches. Add inserts and takes the new
 * key. Read fills the fields from a record in the order of m_columns, which SnippetCollection also
 * selects.
 */
using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Core.Snippets
{
	/// <summary>
	/// A code snippet filed under a category, a row of the snippet table.
	/// </summary>
	public class Snippet : IComponent
	{
		#region Declarations

		/// <summary>
		/// Read takes these columns by position, so their order must match its indices 0 to 3.
		/// </summary>
		internal const string m_columns = "snippet_key, category_key, name, description";

		private int m_snippetKey = 0;
		private int m_categoryKey = 0;
		private Category m_category = null;
		private string m_name = String.Empty;
		private string m_description = String.Empty;

		#endregion Declarations

		#region Properties

		public int SnippetKey
		{
			get { return m_snippetKey; }
			set { m_snippetKey = value; }
		}

		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		/// <summary>
		/// The category that Add and Update store; LoadByKey reads only its key.
		/// </summary>
		public Category Category
		{
			get { return m_category; }
			set
			{
				m_category = value;
				// The key is copied at this point, so a category given before its own Add stores
				// key 0 here, and a null value throws.
				m_categoryKey = value.CategoryKey;
			}
		}

		#endregion

		#region Custom Code

		public Result LoadByKey()
		{
			return SnippetsDatabase.Run("SELECT " + m_columns + " FROM snippet WHERE snippet_key = @p0", Read, NotFound(), m_snippetKey);
		}

		/// <summary>
		/// Stores a new snippet and takes the key it was given.
		/// </summary>
		public Result Add()
		{
			return SnippetsDatabase.Run("INSERT INTO snippet (category_key, name, description) VALUES (@p0, @p1, @p2) RETURNING snippet_key",
				record => m_snippetKey = record.GetInt32(0), null, m_categoryKey, m_name, m_description);
		}

		public Result Update()
		{
			// @p0 is the key and the rest follow the SET order, so the values must be passed in
			// that order.
			return SnippetsDatabase.Run("UPDATE snippet SET category_key = @p1, name = @p2, description = @p3 WHERE snippet_key = @p0",
				null, NotFound(), m_snippetKey, m_categoryKey, m_name, m_description);
		}

		public Result Delete()
		{
			return SnippetsDatabase.Run("DELETE FROM snippet WHERE snippet_key = @p0", null, NotFound(), m_snippetKey);
		}

		internal void Read(IDataRecord record)
		{
			m_snippetKey = record.GetInt32(0);
			m_categoryKey = record.GetInt32(1);
			m_name = record.GetString(2);
			m_description = record.GetString(3);
		}

		private string NotFound()
		{
			return String.Format("There is no snippet {0}.", m_snippetKey);
		}

		#endregion
	}
}

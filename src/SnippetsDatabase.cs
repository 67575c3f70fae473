using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using Npgsql;
using Welririx.Core;

namespace Welririx.Core.Snippets
{
	/// <summary>
	/// Runs the SQL of the snippet components on the database of the Snippets connection string.
	/// </summary>
	internal static class SnippetsDatabase
	{
		/// <summary>
		/// The values are the parameters @p0, @p1, ...; read gets each row returned, and without it
		/// the rows touched are counted. When no row is found or touched, a given missing message is
		/// a failure, and so is a database error.
		/// </summary>
		internal static Result Run(string sql, Action<IDataRecord> read, string missing, params object[] values)
		{
			try
			{
				using (NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["Snippets"].ConnectionString))
				using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
				{
					for (int i = 0; i < values.Length; i++)
					{
						command.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
					}
					connection.Open();
					int rows = 0;
					if (read == null)
					{
						rows = command.ExecuteNonQuery();
					}
					else
					{
						using (NpgsqlDataReader reader = command.ExecuteReader())
						{
							for (; reader.Read(); rows++)
							{
								read(reader);
							}
						}
					}
					return (rows == 0 && missing != null) ? Result.Failure(missing) : Result.Success;
				}
			}
			catch (DbException e)
			{
				return Result.Failure(e.Message);
			}
		}
	}
}

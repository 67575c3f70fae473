using System;
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Core.Snippets
{
	/// <summary>
	/// The snippets filed under one category.
	/// </summary>
	public class SnippetCollection : CollectionBase, IComponent
	{
		private string m_orderBy = "snippet_key";

		public void SetOrderBy(string column, OrderByDirection direction)
		{
			m_orderBy = column + ((direction == OrderByDirection.Descending) ? " DESC" : " ASC");
		}

		public Result Load(Category category)
		{
			InnerList.Clear();
			return SnippetsDatabase.Run("SELECT " + Snippet.m_columns + " FROM snippet WHERE category_key = @p0 ORDER BY " + m_orderBy, record =>
			{
				Snippet snippet = new Snippet();
				snippet.Read(record);
				InnerList.Add(snippet);
			}, null, category.CategoryKey);
		}

		public Result Update()
		{
			Result result = Result.Success;
			foreach (Snippet snippet in InnerList)
			{
				result += snippet.Update();
			}
			return result;
		}
	}
}

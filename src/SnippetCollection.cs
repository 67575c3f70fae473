/*
 * Loads the snippets of one category, dropping any loaded before, sorted by m_orderBy: the key
 * unless SetOrderBy changed it.
 */
using System;
using Welririx.Core;

namespace Welririx.Core.Snippets
{
	/// <summary>
	/// The snippets filed under one category.
	/// </summary>
	public class SnippetCollection : SnippetsCollection
	{
		public SnippetCollection()
		{
			m_orderBy = "snippet_key";
		}

		public Result Load(Category category)
		{
			InnerList.Clear();
			// No missing message is passed, so a category with no snippets gives an empty list and
			// a success.
			return SnippetsDatabase.Run("SELECT " + Snippet.m_columns + " FROM snippet WHERE category_key = @p0 ORDER BY " + m_orderBy, record =>
			{
				Snippet snippet = new Snippet();
				snippet.Read(record);
				InnerList.Add(snippet);
			}, null, category.CategoryKey);
		}
	}
}

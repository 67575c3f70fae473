using System;
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Core.Snippets
{
	/// <summary>
	/// The subcategories of one category.
	/// </summary>
	public class CategoryCollection : CollectionBase, IComponent
	{
		private int m_parentCategory = 0;
		private string m_orderBy = "category_key";

		/// <summary>
		/// The key of the category whose subcategories Load reads.
		/// </summary>
		public int ParentCategory
		{
			get { return m_parentCategory; }
			set { m_parentCategory = value; }
		}

		public void SetOrderBy(string column, OrderByDirection direction)
		{
			m_orderBy = column + ((direction == OrderByDirection.Descending) ? " DESC" : " ASC");
		}

		public Result Load()
		{
			InnerList.Clear();
			return SnippetsDatabase.Run("SELECT " + Category.m_columns + " FROM category WHERE parent_key = @p0 ORDER BY " + m_orderBy, record =>
			{
				Category category = new Category();
				category.Read(record);
				InnerList.Add(category);
			}, null, m_parentCategory);
		}

		public Result Update()
		{
			Result result = Result.Success;
			foreach (Category category in InnerList)
			{
				result += category.Update();
			}
			return result;
		}
	}
}

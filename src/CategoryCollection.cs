using System;
using Welririx.Core;

namespace Welririx.Core.Snippets
{
	/// <summary>
	/// The subcategories of one category.
	/// </summary>
	public class CategoryCollection : SnippetsCollection
	{
		private int m_parentCategory = 0;

		public CategoryCollection()
		{
			m_orderBy = "category_key";
		}

		/// <summary>
		/// The key of the category whose subcategories Load reads.
		/// </summary>
		public int ParentCategory
		{
			get { return m_parentCategory; }
			set { m_parentCategory = value; }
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
	}
}

using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Core.Snippets
{
	/// <summary>
	/// A category of the snippet tree, a row of the category table.
	/// </summary>
	public class Category : IComponent
	{
		#region Declarations

		internal const string m_columns = "category_key, parent_key, name, description, product_family";

		private int m_categoryKey = 0;
		private int? m_parentKey = null;
		private Category m_parentCategory = null;
		private string m_name = String.Empty;
		private string m_description = String.Empty;
		private string m_productFamily = String.Empty;

		#endregion Declarations

		#region Properties

		public int CategoryKey
		{
			get { return m_categoryKey; }
			set { m_categoryKey = value; }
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

		public string ProductFamily
		{
			get { return m_productFamily; }
			set { m_productFamily = value; }
		}

		/// <summary>
		/// The parent that Add and Update store; LoadByKey reads only the parent's key.
		/// </summary>
		public Category ParentCategory
		{
			get { return m_parentCategory; }
			set
			{
				m_parentCategory = value;
				m_parentKey = value.CategoryKey;
			}
		}

		#endregion

		#region Custom Code

		public Result LoadByKey()
		{
			return SnippetsDatabase.Run("SELECT " + m_columns + " FROM category WHERE category_key = @p0", Read, NotFound(), m_categoryKey);
		}

		/// <summary>
		/// Stores a new category and takes the key it was given.
		/// </summary>
		public Result Add()
		{
			return SnippetsDatabase.Run("INSERT INTO category (parent_key, name, description, product_family) VALUES (@p0, @p1, @p2, @p3) RETURNING category_key",
				record => m_categoryKey = record.GetInt32(0), null, m_parentKey, m_name, m_description, m_productFamily);
		}

		public Result Update()
		{
			return SnippetsDatabase.Run("UPDATE category SET parent_key = @p1, name = @p2, description = @p3, product_family = @p4 WHERE category_key = @p0",
				null, NotFound(), m_categoryKey, m_parentKey, m_name, m_description, m_productFamily);
		}

		/// <summary>
		/// Deletes the category; the database deletes its subcategories and snippets with it.
		/// </summary>
		public Result Delete()
		{
			return SnippetsDatabase.Run("DELETE FROM category WHERE category_key = @p0", null, NotFound(), m_categoryKey);
		}

		/// <summary>
		/// Fails when the given category is this one or lies below it, where this one can't move.
		/// </summary>
		public Result CheckNewParent(Category parent)
		{
			return SnippetsDatabase.Run("WITH RECURSIVE below (category_key) AS (SELECT @p0 UNION SELECT category.category_key FROM category JOIN below ON category.parent_key = below.category_key) " +
				"SELECT 1 WHERE @p1 NOT IN (SELECT category_key FROM below)", record => { },
				String.Format("Category {0} can't move under itself or under a category it holds.", m_categoryKey), m_categoryKey, parent.CategoryKey);
		}

		internal void Read(IDataRecord record)
		{
			m_categoryKey = record.GetInt32(0);
			m_parentKey = record.IsDBNull(1) ? (int?) null : record.GetInt32(1);
			m_name = record.GetString(2);
			m_description = record.GetString(3);
			m_productFamily = record.GetString(4);
		}

		private string NotFound()
		{
			return String.Format("There is no category {0}.", m_categoryKey);
		}

		#endregion
	}
}

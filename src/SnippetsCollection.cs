using System;
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Core.Snippets
{
	/// <summary>
	/// The order and the update shared by the collections of categories and snippets.
	/// </summary>
	public abstract class SnippetsCollection : CollectionBase, IComponent
	{
		/// <summary>
		/// The ORDER BY clause of Load; the table's key until SetOrderBy is called.
		/// </summary>
		protected string m_orderBy;

		public void SetOrderBy(string column, OrderByDirection direction)
		{
			m_orderBy = column + ((direction == OrderByDirection.Descending) ? " DESC" : " ASC");
		}

		/// <summary>
		/// Updates every item that was loaded.
		/// </summary>
		public Result Update()
		{
			Result result = Result.Success;
			foreach (IComponent component in InnerList)
			{
				result += component.Update();
			}
			return result;
		}
	}
}

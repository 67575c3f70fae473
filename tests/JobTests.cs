using Xunit;

namespace Welririx.Core.Snippets.Tests
{
	/// <summary>
	/// One test for each job of the Code Snippets screen.
	/// </summary>
	public class JobTests : SnippetTestBase
	{
		[Fact]
		public void BrowseListsSubcategoriesAndSnippetsByNameWithMenus()
		{
			Sql("INSERT INTO category (parent_key, name) VALUES (1, 'Beta'), (1, 'Alpha'), (3, 'Gamma');" +
				"INSERT INTO snippet (category_key, name) VALUES (1, 'Zed'), (1, 'Mid'), (3, 'Loop');");
			Open();

			Assert.Equal(new[] { "CategoryKey_3 Alpha", "CategoryKey_2 Beta", "SnippetKey_2 Mid", "SnippetKey_1 Zed" }, Children("Root"));
			Assert.Equal(new[] { "OnAddCategory", "OnAddSnippet", "OnDeleteCategory", "OnMoveCategory" }, Menu("CategoryKey_3"));
			Assert.Equal(new[] { "OnDeleteSnippet" }, Menu("SnippetKey_2"));

			Assert.True(Raise("PopulateNodeChildren", "CategoryKey_3").IsSuccess);
			Assert.Equal(new[] { "CategoryKey_4 Gamma", "SnippetKey_3 Loop" }, Children("CategoryKey_3"));
		}
	}
}

/*
 * Drives each job of the snippet screen end to end: seed rows with Sql, open the applet, point the
 * tree at a node and raise a handler through Raise, then check the database with Scalar and the
 * rebuilt tree with Children or Menu. The root category has key 1, so inserted categories take
 * keys 2, 3 and so on in insertion order, and snippets start at key 1; every expected node id
 * rests on that numbering.
 */
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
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
			// Beta, Alpha, Gamma and Delta get keys 2 to 5; Gamma sits under Alpha, Delta under
			// Beta, and Loop is in Alpha.
			Sql("INSERT INTO category (parent_key, name) VALUES (1, 'Beta'), (1, 'Alpha'), (3, 'Gamma'), (2, 'Delta');" +
				"INSERT INTO snippet (category_key, name) VALUES (1, 'Zed'), (1, 'Mid'), (3, 'Loop');");
			Open();

			// Root lists categories before snippets, each group sorted by name rather than key:
			// Alpha (3) before Beta (2), Mid (2) before Zed (1).
			Assert.Equal(new[] { "CategoryKey_3 Alpha", "CategoryKey_2 Beta", "SnippetKey_2 Mid", "SnippetKey_1 Zed" }, Children("Root"));
			Assert.Equal(new[] { "OnAddCategory", "OnAddSnippet", "OnDeleteCategory", "OnMoveCategory" }, Menu("CategoryKey_3"));
			Assert.Equal(new[] { "OnDeleteSnippet" }, Menu("SnippetKey_2"));
			// Beta holds Delta, so its node is marked expandable before its children are fetched.
			Assert.True(Node("CategoryKey_2").MightHaveChildren);

			// Expanding Alpha loads its children on demand, in the same categories-then-snippets
			// order.
			Assert.True(Raise("PopulateNodeChildren", "CategoryKey_3").IsSuccess);
			Assert.Equal(new[] { "CategoryKey_4 Gamma", "SnippetKey_3 Loop" }, Children("CategoryKey_3"));
		}

		[Fact]
		public void EditCategoryLoadsItSavesItAndRebuildsTheTree()
		{
			Sql("INSERT INTO category (parent_key, name, description) VALUES (1, 'Old', 'Kept')");
			Open();

			Assert.True(Raise("OnNodeSelected", "CategoryKey_2").IsSuccess);
			Assert.IsType<UpdateCategory>(SnippetView.View);
			Assert.Equal("Old", ((EditBox) SnippetView.Find("NameEditBox")).Text);
			Assert.True(SaveEnabled);

			Type("NameEditBox", "New");
			Assert.True(Raise("OnSaveButtonClicked").IsSuccess);
			Assert.Equal("New Kept 1", Scalar("SELECT name || ' ' || description || ' ' || parent_key FROM category WHERE category_key = 2"));
			Assert.Equal(new[] { "CategoryKey_2 New" }, Children("Root"));
			// After the save and rebuild the Save button is disabled again.
			Assert.False(SaveEnabled);
		}

		[Fact]
		public void EditSnippetLoadsItSavesItAndRebuildsTheTree()
		{
			Sql("INSERT INTO category (parent_key, name) VALUES (1, 'Other'); INSERT INTO snippet (category_key, name) VALUES (1, 'Old')");
			Open();

			Assert.True(Raise("OnNodeSelected", "SnippetKey_1").IsSuccess);
			Assert.IsType<UpdateSnippetPage>(SnippetView.View);
			Assert.True(SaveEnabled);

			Type("NameEditBox", "New");
			Type("DescriptionBox", "x++;");
			Assert.True(Raise("OnSaveButtonClicked").IsSuccess);
			Assert.Equal("New x++; 1", Scalar("SELECT name || ' ' || description || ' ' || category_key FROM snippet"));
			Assert.Equal(new[] { "CategoryKey_2 Other", "SnippetKey_1 New" }, Children("Root"));
			Assert.False(SaveEnabled);
		}

		[Fact]
		public void AddCategoryFilesItUnderTheNodeAndCancelAddsNothing()
		{
			Sql("INSERT INTO category (parent_key, name) VALUES (1, 'Parent')");
			Open();

			Assert.True(Raise("OnAddCategory", "CategoryKey_2").IsSuccess);
			// Adding opens a modal child applet that becomes the active one, so Type and Raise now
			// act on it.
			ChildVisualApplet dialog = (ChildVisualApplet) m_applet.Active;
			Assert.Equal("Add Category 575x300", dialog.ModalTitle + " " + dialog.ModalWidth + "x" + dialog.ModalHeight);
			Type("NameEditBox", "Child");
			Assert.True(Raise("SaveData").IsSuccess);
			Assert.Same(m_applet, m_applet.Active);
			Assert.Equal(2, Scalar("SELECT parent_key FROM category WHERE name = 'Child'"));
			Assert.Equal(new[] { "CategoryKey_3 Child" }, Children("CategoryKey_2"));

			// A second add is cancelled: the dialog closes and the count stays at root, Parent and
			// Child.
			Raise("OnAddCategory", "CategoryKey_2");
			Type("NameEditBox", "Dropped");
			Assert.True(Raise("DefaultCancelRule").IsSuccess);
			Assert.Same(m_applet, m_applet.Active);
			Assert.Equal(3L, Scalar("SELECT count(*) FROM category"));
		}

		[Fact]
		public void AddSnippetFilesItUnderTheNode()
		{
			Open();

			Assert.True(Raise("OnAddSnippet", "Root").IsSuccess);
			Assert.Equal("Add Snippet", ((ChildVisualApplet) m_applet.Active).ModalTitle);
			Type("NameEditBox", "Hello");
			Type("DescriptionBox", "print(1)");
			Assert.True(Raise("SaveData").IsSuccess);
			Assert.Same(m_applet, m_applet.Active);
			Assert.Equal("Hello print(1) 1", Scalar("SELECT name || ' ' || description || ' ' || category_key FROM snippet"));
			Assert.Equal(new[] { "SnippetKey_1 Hello" }, Children("Root"));
		}

		[Fact]
		public void DeleteCategoryRemovesAllItHolds()
		{
			// Gone is key 2, Inner key 3 inside it, Stays key 4; Deep lives in Inner, two levels
			// below the deleted category.
			Sql("INSERT INTO category (parent_key, name) VALUES (1, 'Gone'), (2, 'Inner'), (1, 'Stays');" +
				"INSERT INTO snippet (category_key, name) VALUES (3, 'Deep')");
			Open();

			Assert.True(Raise("OnDeleteCategory", "CategoryKey_2").IsSuccess);
			// Deleting Gone also removes Inner and Deep, leaving only the root and Stays.
			Assert.Equal(2L, Scalar("SELECT count(*) FROM category"));
			Assert.Equal(0L, Scalar("SELECT count(*) FROM snippet"));
			Assert.Equal(new[] { "CategoryKey_4 Stays" }, Children("Root"));
		}

		[Fact]
		public void DeleteSnippetRemovesIt()
		{
			Sql("INSERT INTO snippet (category_key, name) VALUES (1, 'Gone'), (1, 'Stays')");
			Open();

			Assert.True(Raise("OnDeleteSnippet", "SnippetKey_1").IsSuccess);
			Assert.Equal(1L, Scalar("SELECT count(*) FROM snippet"));
			Assert.Equal(new[] { "SnippetKey_2 Stays" }, Children("Root"));
		}

		[Fact]
		public void MoveCategoryTakesTheSelectedCategoryAsParent()
		{
			// Moved (2) holds Inner (4); Target is 3; Hidden is a root snippet.
			Sql("INSERT INTO category (parent_key, name) VALUES (1, 'Moved'), (1, 'Target'), (2, 'Inner');" +
				"INSERT INTO snippet (category_key, name) VALUES (1, 'Hidden')");
			Open();

			Assert.True(Raise("OnMoveCategory", "CategoryKey_2").IsSuccess);
			Assert.IsType<MoveCategoryApplet>(m_applet.Active);
			// The move dialog's tree lists categories only, without the snippet Hidden and without
			// context menus.
			Assert.Equal(new[] { "CategoryKey_2 Moved", "CategoryKey_3 Target" }, Children("Root"));
			Assert.Empty(Menu("CategoryKey_3"));

			// Picking Root or a snippet succeeds but, as the later parent_key check shows, moves
			// nothing and leaves the dialog open.
			Assert.True(Raise("OnNodeSelected", "Root").IsSuccess);
			Assert.True(Raise("OnNodeSelected", "SnippetKey_1").IsSuccess);
			// A category cannot become its own parent, nor can one of its descendants, here Inner
			// after expanding Moved.
			Assert.True(Raise("OnNodeSelected", "CategoryKey_2").HasFailed);
			Raise("PopulateNodeChildren", "CategoryKey_2");
			Assert.True(Raise("OnNodeSelected", "CategoryKey_4").HasFailed);
			Assert.IsType<MoveCategoryApplet>(m_applet.Active);
			Assert.Equal(1, Scalar("SELECT parent_key FROM category WHERE category_key = 2"));

			// Picking a valid category closes the dialog and reparents Moved under Target.
			Assert.True(Raise("OnNodeSelected", "CategoryKey_3").IsSuccess);
			Assert.Same(m_applet, m_applet.Active);
			Assert.Equal(3, Scalar("SELECT parent_key FROM category WHERE category_key = 2"));
		}

		[Fact]
		public void ShowCategoryViewLoadsTheCategoryIntoTheAddDialog()
		{
			Sql("INSERT INTO category (parent_key, name) VALUES (1, 'Shown')");
			Open();
			Raise("OnAddCategory", "Root");

			// With the add dialog active, the event takes the category key as its argument and
			// loads that category's edit view into the dialog's SnippetView.
			Assert.True(m_applet.RaiseEvent("ShowCategoryView", 2).IsSuccess);
			Assert.IsType<UpdateCategory>(SnippetView.View);
			Assert.Equal("Shown", ((EditBox) SnippetView.Find("NameEditBox")).Text);
		}
	}
}

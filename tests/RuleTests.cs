/*
 * Pins down the rules the jobs depend on: how node ids map to keys and kinds, what survives a
 * failed load or save, and how the product family filter picks categories.
 */
using System;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.Core.Snippets.Tests
{
	/// <summary>
	/// The rules and error paths that the jobs rest on.
	/// </summary>
	public class RuleTests : SnippetTestBase
	{
		[Fact]
		public void NodeIdsGiveKeysAndKinds()
		{
			// Root stands for category key 1; other ids carry the key after the underscore.
			Assert.Equal(1, SnippetTree.GetKey(new TreeSelectionState { ActionNodeId = "Root" }));
			Assert.Equal(7, SnippetTree.GetKey(new TreeSelectionState { ActionNodeId = "CategoryKey_7" }));
			Assert.Equal(8, SnippetTree.GetKey(new TreeSelectionState { ActionNodeId = "SnippetKey_8" }));
			Assert.False(SnippetTree.IsSnippetNode(new TreeSelectionState { ActionNodeId = "Root" }));
			Assert.False(SnippetTree.IsSnippetNode(new TreeSelectionState { ActionNodeId = "CategoryKey_7" }));
			Assert.True(SnippetTree.IsSnippetNode(new TreeSelectionState { ActionNodeId = "SnippetKey_8" }));
			// A prefix followed by a non-number throws FormatException instead of yielding a key.
			Assert.Throws<FormatException>(() => SnippetTree.GetKey(new TreeSelectionState { ActionNodeId = "CategoryKey_x" }));
		}

		[Fact]
		public void FailedLoadKeepsTheViewTheSaveButtonAndTheComponentSaved()
		{
			Sql("INSERT INTO category (parent_key, name) VALUES (1, 'Deleted'); INSERT INTO snippet (category_key, name) VALUES (1, 'Edited')");
			Open();
			Raise("OnNodeSelected", "SnippetKey_1");
			// The category is deleted behind the open tree, so its node id now points at no row.
			Sql("DELETE FROM category WHERE category_key = 2");

			// The failed load leaves the snippet editor, its enabled Save button and its pending
			// edit in place.
			Assert.True(Raise("OnNodeSelected", "CategoryKey_2").HasFailed);
			Assert.IsType<UpdateSnippetPage>(SnippetView.View);
			Assert.True(SaveEnabled);
			Type("DescriptionBox", "saved");
			Assert.True(Raise("OnSaveButtonClicked").IsSuccess);
			Assert.Equal("saved", Scalar("SELECT description FROM snippet"));
		}

		[Fact]
		public void AddDialogWhoseCategoryIsGoneStaysOpenAndAddsNothing()
		{
			Sql("INSERT INTO category (parent_key, name) VALUES (1, 'Deleted')");
			Open();
			Raise("OnAddSnippet", "CategoryKey_2");
			Sql("DELETE FROM category WHERE category_key = 2");
			Type("NameEditBox", "Orphan");

			// Saving into a category that is gone fails and keeps the dialog open instead of
			// writing an orphan row.
			Assert.True(Raise("SaveData").HasFailed);
			Assert.IsType<CreateSnippetApplet>(m_applet.Active);
			Assert.Equal(0L, Scalar("SELECT count(*) FROM snippet"));
		}

		[Fact]
		public void ProductFamilyFilterMatchesEmptyOrEqualIgnoringCase()
		{
			Sql("INSERT INTO category (parent_key, name, product_family) VALUES (1, 'Any', ''), (1, 'Web', 'WEB'), (1, 'Desktop', 'Desktop')");
			Open();
			SnippetApplet applet = (SnippetApplet) m_applet;
			SnippetTree tree = new SnippetTree("SnippetTree", applet.AddCommand, applet.CreateComponent);

			// A category matches when its family is empty or equals the filter ignoring case, so
			// 'web' keeps Any and Web but drops Desktop; an empty filter keeps all three.
			Assert.True(tree.CreateSnippetTree("web", "Root").IsSuccess);
			Assert.Equal(new[] { "CategoryKey_2 Any", "CategoryKey_3 Web" }, Children("Root"));
			Assert.True(tree.CreateSnippetTree(String.Empty, "Root").IsSuccess);
			Assert.Equal(3, Children("Root").Length);
		}
	}
}

/*
 * Runs a modal dialog in which the user picks a new parent for the category whose key is passed to
 * InitView. InitialLoad fills the "SnippetTree" control from its root with the context menu and
 * snippet leaves turned off. PopulateNodeChildren repeats those settings when nodes are expanded.
 * Selecting a category node in OnNodeSelected loads both categories and lets CheckNewParent vet
 * the choice. It then updates the moved category and closes the dialog, while the key travels
 * between requests in applet state.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Descriptors;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Core.Snippets
{
    /// <summary>
    /// Summary of MoveCategoryApplet.
    /// </summary>
    public class MoveCategoryApplet : ChildVisualApplet
    {
        private const int WindowWidth = 575;

        private const int WindowHeight = 300;

        private const string WindowTitle = "Move Category";

        private const string m_CategoryMoniker = "Welririx.Core.Snippets.Category";

        private const string m_snippetTreeID	= "SnippetTree";        

        private const string m_CategoryBind = "Category";

        private const string m_categoryKeyID = "categoryKey";

        /// <summary>
        /// Key of the category being moved, not of its new parent.
        /// </summary>
        private int m_categoryKey;

        public MoveCategoryApplet() : base()
        {
        }

        public override Result InitView(object key)
        {
            Result result = Result.Success;

            result += this.OpenModalWindow(this.PageUrl, WindowWidth, WindowHeight, WindowTitle);

            this.SaveStateValue(m_categoryKeyID, key);
            this.m_categoryKey = (int)key;

            return result;
        }

        protected override string PageUrl
        {
            get
            {
                return PagePath + "/MoveCategoryPage.aspx";
            }
        }

        protected override Result InitialLoad()
        {
            Result result = base.InitialLoad();

            // The page must hold a Tree with ID "SnippetTree"; otherwise the cast or the RootNode
            // access fails.
            Tree tree = (Tree) FindControl(m_snippetTreeID);   		
 			TreeNodeWeb parentNode = tree.RootNode;

			// The tree helper is given this applet's AddCommand and CreateComponent as delegates.
			// It builds components and queues page commands through this applet.
			SnippetTree snippetTree = new SnippetTree(m_snippetTreeID, new SnippetTree.AddPageCommand(AddCommand), new SnippetTree.CreateComponent(CreateComponent));
			snippetTree.ShowContextMenu = false;
			snippetTree.ShowSnippets = false;
			result += snippetTree.CreateSnippetTree(string.Empty, parentNode.NodeId );

            return result;
        }

        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;
            result = base.SetDefaultValues();

            // CompList is cleared even when the first base call failed, and the second result
            // replaces the first.
            CompList.Clear();
            result = base.SetDefaultValues();

            this.m_categoryKey = 0;

            return result;
        }

        protected override Result RetrieveStateSettings()
        {
            Result result = base.RetrieveStateSettings();

            this.m_categoryKey = (int)GetStateValue(m_categoryKeyID);

            return result;
        }

        protected override void  SaveStateSettings(bool final)
        {
            base.SaveStateSettings(final);

            SaveStateValue(m_categoryKeyID, this.m_categoryKey);
        }

        protected override void  CleanUpStateSettings()
        {
            base.CleanUpStateSettings();

            ClearStateValue(m_categoryKeyID);
        }

		public IComponent CreateComponent(string moniker)
		{
			return NewComponent(moniker);
		}

		public Result AddCommand(Command command)
		{
			return Page.AddCommand(command);
		}

        public override Result DefaultCancelRule()
        {
            return CloseModalView(false);
        }

        public Result PopulateNodeChildren()
		{
			Result result = Result.Success;
			// A fresh helper is built per request. Its flags must match InitialLoad so that
			// expanded branches also hide snippets and the context menu.
			SnippetTree snippetTree = new SnippetTree(m_snippetTreeID, new SnippetTree.AddPageCommand(AddCommand), new SnippetTree.CreateComponent(CreateComponent));							
			TreeSelectionState selectionState = (TreeSelectionState)GetControlValue(m_snippetTreeID);				
				
			snippetTree.ShowContextMenu = false;				
			snippetTree.ShowSnippets = false;
			result += snippetTree.UpdateTree(selectionState);
			return result;
		}

		public Result OnNodeSelected()
		{
            Result result = Result.Success;
			TreeSelectionState selectedNodeState = (TreeSelectionState)GetControlValue(m_snippetTreeID);			
			string actionId = selectedNodeState.ActionNodeId;

			// Only nodes whose action ID begins with "CategoryKey_" are acted on. Any other node
			// returns Success and leaves the dialog open.
			if (actionId.StartsWith("CategoryKey_"))
			{
				Category category = (Category)NewComponent( m_CategoryMoniker);
				category.CategoryKey = this.m_categoryKey;
				result = category.LoadByKey();

				if( result.IsSuccess )
				{
					int parentCategoryKey = SnippetTree.GetKey(selectedNodeState);
					
					Category parentCategory = (Category)NewComponent( m_CategoryMoniker);
					parentCategory.CategoryKey = parentCategoryKey;
					// The parent's load result overwrites the earlier one. CheckNewParent still
					// runs and is folded in even if that load failed.
					result = parentCategory.LoadByKey();
					result += category.CheckNewParent(parentCategory);
					
					if ( result.IsSuccess )
					{
						category.ParentCategory = parentCategory;

						// Only a passing check reaches the reassignment and Update. A failed
						// Update returns its result without closing the dialog.
						result = category.Update();


						if (result.IsSuccess)
						{
							// Returns the close result directly rather than combining it with the
							// Update result.
							return CloseModalView(true);
						}
					}
				}
			}

			return result;
		}
  
       
    }
}

/*
 * Drives the main snippet screen: a category-and-snippet tree beside a "SnippetView" container
 * that shows an edit control for the selected node. Selecting a node loads the matching Category
 * or Snippet into the component list and swaps in the matching control. It also enables Save and
 * records which kind is being edited; Save then updates that component and rebuilds the tree. Add
 * and move actions open child dialog applets with the selected node's key and refresh the tree
 * when they close, while deletes work straight from the key. The root node ID and the edit flag
 * are kept in applet state across requests.
 */
using System;
using System.Resources;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Descriptors;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Core.Snippets
{
	/// <summary>
	/// Summary of SnippetApplet.
	/// </summary>
	public class SnippetApplet : VisualApplet
	{

		#region Declarations

		private const string m_snippetTreeID	= "SnippetTree";
		private const string m_snippetAddAppletMoniker = "Welririx.Core.Snippets.CreateSnippetApplet";
		private const string m_categoryAddAppletMoniker = "Welririx.Core.Snippets.CreateCategoryApplet";
        private const string m_moveCategoryAppletMoniker = "Welririx.Core.Snippets.MoveCategoryApplet";
        private const string m_currentCatID = "m_currentCategory";
		private const string m_parentNodeIDID = "m_parentNodeID";
		private const string m_categoryMoniker = "Welririx.Core.Snippets.Category";
		private const string m_snippetMoniker = "Welririx.Core.Snippets.Snippet";
		/// <summary>
		/// Chooses which component OnSaveButtonClicked updates: true picks "Category", false picks
		/// "Snippet".
		/// </summary>
		private const string m_isCategoryBeingEditedID = "m_isCategoryBeingEdited";

		private bool m_isCategoryBeingEdited = false;
		/// <summary>
		/// Root node ID recorded in InitialLoad and used by RefreshSnippetTree to rebuild the whole
		/// tree.
		/// </summary>
		private string m_parentNodeID = String.Empty;
		/// <summary>
		/// Product family passed to CreateSnippetTree both at first load and on every refresh.
		/// </summary>
		private string m_productFamily = String.Empty;

		#endregion Declarations

		#region Constructor(s)

		public SnippetApplet() : base()
		{
		}

		#endregion

		#region Custom Code

		/// <summary>
		/// The method needed to initialize the controls on
		/// your screen.
		/// </summary>
		public override Result InitView()
		{
			Result result = Result.Success;


			// Unlike the child dialogs, this applet sets a full view page instead of opening a
			// modal window.
			result = SetViewPage(PagePath + "/SnippetPage.aspx");


			return result;
		}
		protected override string PageUrl
		{
			get
			{
				return PagePath + "/SnippetPage.aspx";
			}
		}

		protected override Result InitialLoad()
		{
			Result result = base.InitialLoad();

			Tree tree = (Tree) FindControl(m_snippetTreeID);   		
			
			TreeNodeWeb parentNode = tree.RootNode;
			
			// The tree helper is handed this applet's AddCommand and CreateComponent, so it queues
			// page commands and makes components through this applet.
			SnippetTree snippetTree = new SnippetTree(m_snippetTreeID, new SnippetTree.AddPageCommand(AddCommand), new SnippetTree.CreateComponent(CreateComponent));

			result += snippetTree.CreateSnippetTree(m_productFamily, parentNode.NodeId );

			m_parentNodeID = parentNode.NodeId;

			// OnNodeSelected and OnSaveButtonClicked look up these two IDs. The Save button starts
			// disabled until a node has been loaded.
			this.CompList.Add( m_categoryMoniker , "Category"  );
			this.CompList.Add( m_snippetMoniker, "Snippet");
			this.EnableSaveButton( false );

            return result;
		}

		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;
			result = base.SetDefaultValues();

            // The list is cleared between two base default calls, and the second result replaces
            // the first.
            CompList.Clear();
			result = base.SetDefaultValues();

			return result;
		}
        
		protected override Result RetrieveStateSettings()
		{
			Result result = base.RetrieveStateSettings();

			// These literal keys must match those in SaveStateSettings and CleanUpStateSettings.
			// The casts need a string and a boxed bool in state, so the bool cast throws if
			// nothing was saved.
			this.m_parentNodeID = (string) GetStateValue("m_parentNodeIDID");			
			this.m_isCategoryBeingEdited = (bool) GetStateValue( "m_isCategoryBeingEditedID" );

			return result;
		}

		protected override void  SaveStateSettings(bool final)
		{
			base.SaveStateSettings(final);
			SaveStateValue("m_parentNodeIDID", m_parentNodeID);
		    SaveStateValue("m_isCategoryBeingEditedID", m_isCategoryBeingEdited );
		}

		protected override void  CleanUpStateSettings()
		{
			base.CleanUpStateSettings();

			ClearStateValue("m_parentNodeIDID");
			ClearStateValue("m_isCategoryBeingEditedID");
		}

		public void  EnableSaveButton(bool enabled)
		{
			// The command carries a disabled flag, hence the negation. For example,
			// EnableSaveButton(true) sends disabled = false.
			Page.AddCommand(new CmdSetInternalButtonDisabled("NavigationBar","SaveButton", !enabled));
		}

		public IComponent CreateComponent(string moniker)
		{
			return NewComponent(moniker);
		}

		public Result AddCommand(Command command)
		{
			return Page.AddCommand(command);
		}

		public Result OnAddSnippet()
		{
			Result result = Result.Success;
			
			TreeSelectionState treeState = (TreeSelectionState) GetControlValue(m_snippetTreeID);

			// The selected node's key goes to the child applet together with a handler that
			// refreshes the tree once the dialog closes.
			int key = SnippetTree.GetKey( treeState );

			result += CallChildApplet(m_snippetAddAppletMoniker, new EventDelegate(this.OnSnippetAddDialogClose), key);

			return result;
		}

		public Result OnAddCategory()
		{
			Result result = Result.Success;
			
			TreeSelectionState treeState = (TreeSelectionState) GetControlValue(m_snippetTreeID);

			int key = SnippetTree.GetKey( treeState );

			result += CallChildApplet(m_categoryAddAppletMoniker, new EventDelegate(this.OnCategoryAddDialogClose), key);

			return result;
		}

		/// <summary>
		/// Any arguments from the closing dialog are ignored. The tree is updated from the current
		/// selection state.
		/// </summary>
		public Result OnCategoryAddDialogClose(params object[] args)
		{
			Result result = Result.Success;
			
			SnippetTree snippetTree = new SnippetTree(m_snippetTreeID, new SnippetTree.AddPageCommand(AddCommand), new SnippetTree.CreateComponent(CreateComponent));

			TreeSelectionState selectionState = (TreeSelectionState) GetControlValue(m_snippetTreeID);

			result += snippetTree.UpdateTree(selectionState);

			return result;
		}

		public Result OnSnippetAddDialogClose(params object[] args)
		{
			Result result = Result.Success;
			
			TreeSelectionState selectionState = (TreeSelectionState) GetControlValue(m_snippetTreeID);

			SnippetTree snippetTree = new SnippetTree(m_snippetTreeID, new SnippetTree.AddPageCommand(AddCommand), new SnippetTree.CreateComponent(CreateComponent));

			result += snippetTree.UpdateTree(selectionState);

			return result;
        }

        public Result OnMoveCategory()
        {
            Result result = Result.Success;
			
			TreeSelectionState treeState = (TreeSelectionState) GetControlValue(m_snippetTreeID);

			int key = SnippetTree.GetKey( treeState );

			// Reuses the snippet dialog's close handler, which only refreshes the tree from the
			// current selection.
			result += CallChildApplet(m_moveCategoryAppletMoniker, new EventDelegate(this.OnSnippetAddDialogClose), key);

			return result; 
        }


		/// <summary>
		/// Fills a node's children by updating from the tree's selection state rather than
		/// rebuilding from the root.
		/// </summary>
		public Result PopulateNodeChildren()
		{
			Result result = Result.Success;
			SnippetTree snippetTree = new SnippetTree(m_snippetTreeID, new SnippetTree.AddPageCommand(AddCommand), new SnippetTree.CreateComponent(CreateComponent));
				
			TreeSelectionState treeState = (TreeSelectionState) GetControlValue(m_snippetTreeID);

			result += snippetTree.UpdateTree(treeState);

			return result;
		}

		public Result OnNodeSelected()
		{
            Result result = Result.Success;
			
			TreeSelectionState selectionState = (TreeSelectionState) GetControlValue(m_snippetTreeID);			

            // Any node that is not a snippet node is treated as a category. Its key is loaded into
            // the "Category" component registered in InitialLoad.
            if (!SnippetTree.IsSnippetNode(selectionState))
            {
				Category category = (Category) CompList.GetByID("Category");

				category.CategoryKey = SnippetTree.GetKey(selectionState);

				result += category.LoadByKey();

				if (result.IsSuccess) 
				{
					result += SwapView("SnippetView", this.PagePath + "/UpdateCategory.ascx");
					EnableSaveButton(true);
					// The flag and the Save button change only after a successful load. If the
					// load fails, the previous edit state stays.
					m_isCategoryBeingEdited = true;
				}
			} 
			else
			{
				Snippet snippet = (Snippet) CompList.GetByID("Snippet");
                
				snippet.SnippetKey = SnippetTree.GetKey(selectionState);

                result += snippet.LoadByKey();

				if (result.IsSuccess) 
				{
					result += SwapView("SnippetView", this.PagePath + "/UpdateSnippetPage.ascx");
					EnableSaveButton(true);
					m_isCategoryBeingEdited = false;
				}
			}

			return result;
		}

		public Result OnSaveButtonClicked()
		{
			Result result = Result.Success;
			IComponent component = null;

			// The flag starts false, so until a category has been selected, Save updates the
			// "Snippet" component.
			if (m_isCategoryBeingEdited)
			{
				component = CompList.GetByID("Category");
			} 
			else
			{
				component = CompList.GetByID("Snippet");
			}

			// Update's result replaces the starting success. The tree is rebuilt, and Save
			// disabled, only while each step keeps succeeding.
			result = component.Update();
            if (result.IsSuccess) 
			{
				result += RefreshSnippetTree();
                if ( result.IsSuccess )
                {
                    EnableSaveButton( false );
                }
            }

			return result;
		}

		public Result OnDeleteCategory()
		{
			Result result = Result.Success;
			
			TreeSelectionState selectionState = (TreeSelectionState) GetControlValue(m_snippetTreeID);			
			int key = SnippetTree.GetKey(selectionState);

			// The category is deleted through a component that carries only its key, without
			// loading it first.
			Category category = (Category)NewComponent ( m_categoryMoniker );
			category.CategoryKey = key;

			result = category.Delete();
			
			if ( result.IsSuccess )
			{
				result += RefreshSnippetTree();
			}

			return result;
		}

		public Result OnDeleteSnippet()
		{
			Result result = Result.Success;
			
			TreeSelectionState selectionState = (TreeSelectionState) GetControlValue(m_snippetTreeID);			
			int key = SnippetTree.GetKey(selectionState);

			// As with categories, the snippet is deleted by key alone, and the tree is rebuilt
			// only on success.
			Snippet snippet = (Snippet)NewComponent ( m_snippetMoniker );
			snippet.SnippetKey = key;

			result = snippet.Delete();
			
			if ( result.IsSuccess )
			{
				result += RefreshSnippetTree();
			}
				
			return result;
		}

		private Result RefreshSnippetTree()
		{
			// Rebuilds the whole tree from the recorded root node ID, unlike UpdateTree, which
			// works from the selection state.
			SnippetTree snippetTree = new SnippetTree(m_snippetTreeID, new SnippetTree.AddPageCommand(AddCommand), new SnippetTree.CreateComponent(CreateComponent));

			return snippetTree.CreateSnippetTree(m_productFamily, m_parentNodeID);
		}
		#endregion
	}
}

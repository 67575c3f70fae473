using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Commands;
using Welririx.UI.Web.Controls;

namespace Welririx.Core.Snippets
{
	/// <summary>
	/// Summary description for SnippetPage.
	/// </summary>
	public class SnippetPage : Welririx.UI.Web.Controls.Page
	{
		/// <summary>
		/// Public access to the navigation bar that holds the Save button.
		/// </summary>
		public NavigationBar NavBar
		{
			get { return NavigationBar; }
		}

		private void Page_Load(object sender, EventArgs e)
		{
		}

		protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            this.InitializeComponent();
			// The header title is set before base.OnInit runs.
			this.HeaderTitle = "Code Snippets";
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
 
		#region Custom Code
		#endregion
		#region Auto Generated Code

		/// <summary>
		/// Designer fields bound by ID; SnippetTree and SnippetView are looked up by these IDs in
		/// SnippetApplet, so renaming either breaks it.
		/// </summary>
		protected Welririx.UI.Web.Controls.TreeNodeWeb treeNodeWeb1;
		protected Welririx.UI.Web.Controls.TreeNodeWeb treeNodeWeb2;
		protected Welririx.UI.Web.Controls.TreeNodeWeb ProductFamiliesRoot;
		/// <summary>
		/// SwapView loads the update category and update snippet user controls into this container.
		/// </summary>
		protected Welririx.UI.Web.Controls.UserControlContainer SnippetView;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox2;
		protected Welririx.UI.Web.Controls.Button SaveButton;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar;
		protected Welririx.UI.Web.Controls.Tree SnippetTree;
		protected Welririx.UI.Web.Controls.Splitter Splitter1;
		protected Welririx.UI.Web.Controls.MenuCommand menuCommand1;
		protected Welririx.UI.Web.Controls.MenuCommand menuCommand2;
		protected Welririx.UI.Web.Controls.Button button1;

		#endregion
    }
}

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
    /// Summary description for MoveCategoryPage.
    /// </summary>
    public class MoveCategoryPage : Welririx.UI.Web.Controls.Page
	{
		private void Page_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// InitializeComponent runs before base.OnInit so that the Load handler is attached.
		/// </summary>
		protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            this.InitializeComponent();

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
		/// Designer fields; the Tree ID SnippetTree must match the tree ID constant used in
		/// MoveCategoryApplet.
		/// </summary>
		protected Welririx.UI.Web.Controls.GroupBox CategorySelectorGroupBox;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox2;
		protected Welririx.UI.Web.Controls.Button SelectButton;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar;
		/// <summary>
		/// FindControl in the applet looks this tree up by ID, so renaming it breaks the lookup.
		/// </summary>
		protected Welririx.UI.Web.Controls.Tree SnippetTree;
		protected Welririx.UI.Web.Controls.Splitter Splitter1;
		protected Welririx.UI.Web.Controls.MenuCommand menuCommand1;
		protected Welririx.UI.Web.Controls.MenuCommand menuCommand2;

		#endregion
    }
}

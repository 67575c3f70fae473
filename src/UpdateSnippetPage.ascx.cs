/*
 * Code-behind for a user control that edits a snippet. It declares protected fields for the
 * controls in its markup. Three of them are exposed through internal read-only properties, so
 * other classes in the assembly can reach them. The Load handler is wired during OnInit and does
 * nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Snippets;
using Welririx.UI.Web.Controls;

namespace Welririx.Core.Snippets
{
	public class UpdateSnippetPage : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.CheckBox NullRecCheckBox;
		protected Welririx.UI.Web.Controls.DropDownBox TypeDropDownBox;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar;
		protected Welririx.UI.Web.Controls.EditBox CommonIDEditBox;
		protected Welririx.UI.Web.Controls.EditBox RemarksBox;
		protected Welririx.UI.Web.Controls.EditBox DescriptionBox;
        protected Welririx.UI.Web.Controls.CheckBox DeploymentCheckBox;
        protected Welririx.UI.Web.Controls.GroupBox TableGroupBox;
        protected Welririx.UI.Web.Controls.GroupBox WelririxDevelopmentGroupBox;
        protected Welririx.UI.Web.Controls.CheckBox RequiresLicenseCheckBox;
        protected Welririx.UI.Web.Controls.EditBox NameEditBox;

        /// <summary>
        /// Returns the field directly, with no wrapping or check.
        /// </summary>
        internal Welririx.UI.Web.Controls.CheckBox DeploymentCheckBoxControl
        {
            get { return this.DeploymentCheckBox; }
        }

        internal Welririx.UI.Web.Controls.GroupBox WelririxDevelopmentGroupBoxControl
        {
            get { return this.WelririxDevelopmentGroupBox; }
        }

        internal Welririx.UI.Web.Controls.GroupBox TableGroupBoxControl
        {
            get { return this.TableGroupBox; }
        }

		/// <summary>
		/// Subscribed to Load by InitializeComponent; the body is empty.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The Load handler is registered before base.OnInit runs, so it is attached by the time
		/// the Load event fires.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}

/*
 * Code-behind for the add-category page. It wires an empty Load handler during OnInit. It also
 * exposes three of its designer-declared controls through internal read-only properties, so other
 * classes in the same assembly can reach them.
 */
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
    /// Summary description for CreateCategoryPage.
    /// </summary>
    public class CreateCategoryPage : Welririx.UI.Web.Controls.Page
	{
		private void Page_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Load handler is attached before the
		/// base page initialises.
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

        #region internal properties

        /// <summary>
        /// Internal wrappers over the protected fields below. Each returns whatever control ASP.NET
        /// assigned to that field, or null when the markup has no control with that ID.
        /// </summary>
        internal Welririx.UI.Web.Controls.CheckBox DeploymentCheckBoxControl
        {
            get {return DeploymentCheckBox;}
        }

        internal Welririx.UI.Web.Controls.GroupBox WelririxDevelopmentGroupBoxControl
        {
            get { return WelririxDevelopmentGroupBox;}
        }

        internal Welririx.UI.Web.Controls.GroupBox TableGroupBoxControl
        {
            get { return TableGroupBox; }
        }

        #endregion

		#endregion
		#region Auto Generated Code

		/// <summary>
		/// ASP.NET assigns these protected fields from the controls in the page markup whose IDs
		/// match the field names. The names therefore have to stay in step with the markup.
		/// </summary>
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

		#endregion
    }
}

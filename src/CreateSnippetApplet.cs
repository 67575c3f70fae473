/*
 * Runs a modal dialog that adds a snippet to the category whose key is passed to InitView. The key
 * is kept in a field and in applet state so it survives between requests. A Snippet component is
 * registered under the "Snippet" binding for the form. SaveData loads the category by key,
 * attaches it to the bound snippet, adds the snippet and closes the dialog; cancelling only closes
 * it.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Descriptors;
using Welririx.UI.Web;

namespace Welririx.Core.Snippets
{
    /// <summary>
    /// Summary of CreateSnippetApplet.
    /// </summary>
    public class CreateSnippetApplet : ChildVisualApplet
    {
        private const int WindowWidth = 575;

        private const int WindowHeight = 500;

        private const string WindowTitle = "Add Snippet";

        private const string m_snippetMoniker = "Welririx.Core.Snippets.Snippet";

        private const string m_snippetBind = "Snippet";

        private const string m_CategoryMoniker = "Welririx.Core.Snippets.Category";

        private const string m_categoryKeyID = "categoryKey";

        /// <summary>
        /// Key of the target category, restored by RetrieveStateSettings. InitView and the restore
        /// both need a boxed int here.
        /// </summary>
        private int m_categoryKey;

        public CreateSnippetApplet() : base()
        {
        }
 

        public override Result InitView(object key)
        {
            Result result = Result.Success;

            result += this.OpenModalWindow(this.PageUrl, WindowWidth, WindowHeight, WindowTitle);

            this.CompList.Add( m_snippetMoniker,  m_snippetBind ); 

            this.SaveStateValue(m_categoryKeyID, key);
            m_categoryKey = (int)key;

            return result;
        }

        protected override string PageUrl
        {
            get
            {
                return PagePath + "/CreateSnippetPage.aspx";
            }
        }

        protected override Result InitialLoad()
        {
            Result result = base.InitialLoad();

            if(result.HasFailed)
            {
                return result;
            }

            return result;
        }

        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;
            // Base defaults run, then the component list is cleared, then base defaults run again,
            // the second pass only on success. Unlike the category dialogs, the key field is not
            // reset here.
            result = base.SetDefaultValues();

			if (result.IsSuccess)
			{
				this.CompList.Clear();
			}
			
			if (result.IsSuccess)
			{
				result = base.SetDefaultValues();
			}	
			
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

		public Result SaveData()
		{
            Snippet snippet = (Snippet)CompList.GetByID(m_snippetBind);
            Result result = Result.Success;

            Category category = (Category) NewComponent( m_CategoryMoniker );
            category.CategoryKey = m_categoryKey;
            // If loading the category fails, the snippet is not added and the dialog stays open
            // with that result.
            result += category.LoadByKey();

            if ( result.IsSuccess )
            {
                snippet.Category = category;

                // The result of Add is folded in with +=, and the dialog closes only if the
                // combined result is still a success.
                result += snippet.Add();
            
                if (result.IsSuccess)
                {
                    // CloseModalView takes no argument here or in DefaultCancelRule, whereas the
                    // category dialogs pass true or false.
                    result += CloseModalView();
                }
            }
			return result;
		}

        public override Result DefaultCancelRule()
        {
            return this.CloseModalView();
        }

    }
}

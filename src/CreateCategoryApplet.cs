/*
 * Runs a modal dialog that adds a new category beneath an existing one, whose key arrives through
 * InitView. InitView opens the window, registers a Category component under the "Category" binding
 * for the form, and stores the parent key both in a field and in applet state.
 * RetrieveStateSettings and SaveStateSettings carry that key across requests, and
 * CleanUpStateSettings clears it. SaveData loads the parent by key, attaches it to the bound
 * component, adds the new category and closes the dialog. ShowCategoryView instead swaps in an
 * edit view for a category loaded by key.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Descriptors;
using Welririx.UI.Web;

namespace Welririx.Core.Snippets
{
    /// <summary>
    /// Summary of CreateCategoryApplet.
    /// </summary>
    public class CreateCategoryApplet : ChildVisualApplet
    {
        private const int WindowWidth = 575;

        private const int WindowHeight = 300;

        private const string WindowTitle = "Add Category";

        private const string m_CategoryMoniker = "Welririx.Core.Snippets.Category";

        private const string m_CategoryBind = "Category";

        private const string m_categoryKeyID = "categoryKey";

        /// <summary>
        /// Key of the parent category. The casts in InitView and RetrieveStateSettings need a boxed
        /// int, so a null or non-int value throws there.
        /// </summary>
        private int m_categoryKey;

        public CreateCategoryApplet() : base()
        {
        }

        public override Result InitView(object key)
        {
            Result result = Result.Success;

            result += this.OpenModalWindow(this.PageUrl, WindowWidth, WindowHeight, WindowTitle);

            // Registered under the "Category" ID that SaveData later fetches with GetByID.
            this.CompList.Add( m_CategoryMoniker, m_CategoryBind );
 
            this.SaveStateValue(m_categoryKeyID, key);
            this.m_categoryKey = (int)key;

            return result;
        }

        protected override string PageUrl
        {
            get
            {
                return PagePath + "/CreateCategoryPage.aspx";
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
            // Base defaults run, then the component list is emptied, then base defaults run again
            // over the empty list. The second pass happens only when the first succeeded.
            result = base.SetDefaultValues();

            if(result.IsSuccess)
            {
                this.CompList.Clear();
            }

            if(result.IsSuccess)
            {
                result = base.SetDefaultValues();
            }

            // The key is reset even when the default setup failed.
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

        public override Result DefaultCancelRule()
        {
            return CloseModalView(false);
        }

        public Result SaveData()
        {
            // This is the component bound to the form through the "Category" entry added in
            // InitView; parentCategory is the parent loaded by key.
            Category newCategory = (Category) this.CompList.GetByID(CreateCategoryApplet.m_CategoryBind);
            Result result = Result.Success;

            // A second Category component is created and loaded by key to act as the parent. The
            // bound one keeps holding the new category's form values.
            Category parentCategory = (Category) NewComponent( CreateCategoryApplet.m_CategoryMoniker );
            parentCategory.CategoryKey = this.m_categoryKey;
            result += parentCategory.LoadByKey();

            // If the parent fails to load, nothing is added and the dialog stays open with the
            // failed result.
            if (result.IsSuccess)
            {
                newCategory.ParentCategory = parentCategory;

                // This is a plain assignment, so the outcome of Add replaces the success carried
                // so far.
                result = newCategory.Add();

                if (result.IsSuccess)
                {
                    // CloseModalView gets true here and false in DefaultCancelRule.
                    result += CloseModalView(true);
                }
            }
            return result;
        }

        public Result ShowCategoryView(object key)
        {
            Result result = Result.Success;
 
            Category category = (Category) NewComponent (CreateCategoryApplet.m_CategoryMoniker);

            // Clearing drops the "Category" entry added in InitView, so the loaded category
            // becomes the only component in the list.
            CompList.Clear();
            CompList.Add(category);

            category.CategoryKey = (int)key;
            result = category.LoadByKey();

            if (result.IsSuccess)
            {
                // The "SnippetView" container is swapped to the category edit control only after a
                // successful load.
                result += this.SwapView("SnippetView", PagePath + "/UpdateCategory.ascx");
            }

            return result;
        }
    }
}

/*
 * Builds a tree of snippet categories and snippets on a web page by sending commands through a
 * delegate the caller supplies, and loads data through components that a second delegate creates
 * by type name. CreateSnippetTree resets a node and fills it with the children of category 1.
 * UpdateTree resets the node the user acted on and fills it using the key parsed from that node's
 * id. Node ids take the form "CategoryKey_n" or "SnippetKey_n", which GetKey and IsSnippetNode
 * read back. Every load and command Result is combined with + into the value each method returns.
 */
using System;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web.Controls;

namespace Welririx.Core.Snippets
{
    public class SnippetTree
    {
        /// <summary>
        /// Id of the tree control, passed in every command so the page knows which tree to change.
        /// </summary>
        private string m_snippetTreeID = string.Empty;
        private const string m_categoryIconUrl = "none";
        private const string m_snippetIconUrl = "none";

        /// <summary>
        /// Every change to the tree is sent as a Command through this delegate, and its Result is
        /// folded into the caller's result.
        /// </summary>
        public delegate Result AddPageCommand(Command command);

        /// <summary>
        /// Returns a component for a full type name; callers cast it with as, so a component of
        /// another type becomes null.
        /// </summary>
        public delegate IComponent CreateComponent(string moniker);

        private AddPageCommand m_addPageCommand;

        private CreateComponent m_createComponent;

        public string ProductFamily
        {
            get{return m_productFamily;}
            set{m_productFamily = value;}
        }
        /// <summary>
        /// An empty value turns off product-family filtering in AddCategoryToTree.
        /// CreateSnippetTree overwrites this field.
        /// </summary>
        private string m_productFamily = string.Empty;

        public bool ShowSnippets
        {
            get { return m_showSnippets; }
            set { m_showSnippets = value; }
        }

        /// <summary>
        /// When false, no snippet nodes are added; category nodes are still added.
        /// </summary>
        private bool m_showSnippets = true;

        public bool ShowContextMenu
        {
            get { return m_showContextMenu; }
            set { m_showContextMenu = value; }
        }

        /// <summary>
        /// When false, nodes are added without any context menu commands.
        /// </summary>
        private bool m_showContextMenu = true;

        /// <summary>
        /// Both delegates are stored without checks and are invoked by every populate path.
        /// </summary>
        public SnippetTree(string id, AddPageCommand page, CreateComponent component)
        {
            m_snippetTreeID = id;
            m_addPageCommand = page;
            m_createComponent = component;
        }

        /// <summary>
        /// The reset command is sent before any node is added under parentNodeID, which is then
        /// filled from category 1.
        /// </summary>
        public Result CreateSnippetTree(string productFamily, string parentNodeID)
        {
            Result result = Result.Success;

            m_productFamily = productFamily;

            result += m_addPageCommand.Invoke(new CmdResetNode(m_snippetTreeID, parentNodeID));
            result += PopulateRootNode(parentNodeID);

            return result;
        }

        /// <summary>
        /// Turns a node id back into a numeric key. For example, "CategoryKey_42" becomes "42"
        /// after the prefix is removed, which parses to 42. "Root" or an id with neither prefix
        /// gives 1. int.Parse throws if the rest of the id is not a number.
        /// </summary>
        public static int GetKey(TreeSelectionState state)
        {
            int key = 1;

            if (state.ActionNodeId.Equals("Root"))
            {
                key = 1;
            }
            else if (state.ActionNodeId.Contains("CategoryKey_"))
            {
                string keyValue = state.ActionNodeId.Replace("CategoryKey_", string.Empty);
                key = int.Parse(keyValue);
            }
            else if (state.ActionNodeId.Contains("SnippetKey_"))
            {
                string keyValue = state.ActionNodeId.Replace("SnippetKey_", string.Empty);
                key = int.Parse(keyValue);
            }

            return key;
        }

        /// <summary>
        /// GetKey returns a bare number for both node kinds, so callers use this check to tell a
        /// snippet node from a category node.
        /// </summary>
        public static bool IsSnippetNode(TreeSelectionState state)
        {
            bool result = false;

            if (state.ActionNodeId.Contains("SnippetKey_"))
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Resets the node the user acted on, then fills it again from the key in its id.
        /// </summary>
        public Result UpdateTree(TreeSelectionState state)
        {
            Result result = Result.Success;
            string parentNodeID = state.ActionNodeId;

            result += m_addPageCommand.Invoke(new CmdResetNode(m_snippetTreeID, parentNodeID));
            result += PopulateNodeChildren(state);

            return result;
        }

        /// <summary>
        /// Adds children under the action node without resetting it first.
        /// </summary>
        public Result PopulateNodeChildren(TreeSelectionState state)
        {
            Result result = Result.Success;
            string parentNodeID = state.ActionNodeId;
            int key = GetKey(state);

            // This assignment replaces the initial Success with the populate result.
            result = PopulateCategoriesAndSnippets(key, parentNodeID);

            return result;
        }

        /// <summary>
        /// Category key 1 serves as the root of the tree.
        /// </summary>
        private Result PopulateRootNode(string parentNodeID)
        {
            return PopulateCategoriesAndSnippets(1, parentNodeID);
        }

        /// <summary>
        /// Adds one category node, with its context menu, only if its product family matches,
        /// ignoring case. An empty family on either side matches all. For example, a tree family of
        /// "web" matches a category family of "WEB". A skipped category sends no commands and
        /// returns Success.
        /// </summary>
        private Result AddCategoryToTree(Category category, string parentNodeID)
        {
            Result result = Result.Success;

            MenuCommandCollection categoryContextMenuCommands = new MenuCommandCollection();
            categoryContextMenuCommands.Add(new MenuCommand("Add Category", "OnAddCategory"));
            categoryContextMenuCommands.Add(new MenuCommand("Add Code Snippet", "OnAddSnippet"));
            categoryContextMenuCommands.Add(new MenuCommand("Delete Category", "OnDeleteCategory"));
            categoryContextMenuCommands.Add(new MenuCommand("Move Category", "OnMoveCategory"));


            if (m_productFamily == string.Empty
                || category.ProductFamily == string.Empty
                || category.ProductFamily.ToUpper() == m_productFamily.ToUpper())
            {
                // This id format is what GetKey and IsSnippetNode parse later.
                TreeNodeWeb node = new TreeNodeWeb(string.Format("CategoryKey_{0}", category.CategoryKey), category.Name);
                node.IconUrl = m_categoryIconUrl;

                SnippetCollection snippets = m_createComponent.Invoke("Welririx.Core.Snippets.SnippetCollection") as SnippetCollection;
                CategoryCollection subcategories = m_createComponent.Invoke("Welririx.Core.Snippets.CategoryCollection") as CategoryCollection;
                // Snippets and subcategories are loaded only to decide whether the node shows an
                // expander; a failed load just hides it and does not fail the whole result.
                subcategories.ParentCategory = category.CategoryKey;
                Result childrenResult = snippets.Load(category) + subcategories.Load();

                if (childrenResult.IsSuccess)
                {
                    // The expander is shown when the category has at least one snippet or
                    // subcategory.
                    node.MightHaveChildren = snippets.Count > 0 || subcategories.Count > 0;
                }
                else
                {
                    node.MightHaveChildren = false;
                }

                node.ToolTip = category.Description;
                result += m_addPageCommand.Invoke(new CmdAddTreeNode(m_snippetTreeID, parentNodeID, node, false));
                if (m_showContextMenu)
                {
                    // The menu is attached by node.NodeId, after the command that adds the node.
                    result += m_addPageCommand.Invoke(new CmdAddTreeContextMenuCommands(m_snippetTreeID, node.NodeId, true, categoryContextMenuCommands));
                }
            }

            return result;
        }

        /// <summary>
        /// Snippet nodes are always leaves, are not filtered by product family, and offer only a
        /// delete command.
        /// </summary>
        private Result AddSnippetToTree(Snippet snippet, string parentNodeID)
        {
            Result result = Result.Success;

            MenuCommandCollection snippetContextMenuCommands = new MenuCommandCollection();
            snippetContextMenuCommands.Add(new MenuCommand("Delete Snippet", "OnDeleteSnippet"));

            TreeNodeWeb node = new TreeNodeWeb(string.Format("SnippetKey_{0}", snippet.SnippetKey), snippet.Name);
            node.IconUrl = m_snippetIconUrl;
            node.MightHaveChildren = false;
            node.ToolTip = snippet.Description;
            result += m_addPageCommand.Invoke(new CmdAddTreeNode(m_snippetTreeID, parentNodeID, node, false));
            if (m_showContextMenu)
            {
                result += m_addPageCommand.Invoke(new CmdAddTreeContextMenuCommands(m_snippetTreeID, node.NodeId, true, snippetContextMenuCommands));
            }

            return result;
        }

        /// <summary>
        /// Loads the parent category by key. If that load fails, no nodes are added and the failure
        /// is returned. Otherwise its child categories are added first, ordered by name, then its
        /// snippets.
        /// </summary>
        private Result PopulateCategoriesAndSnippets(int parentCategory, string parentNodeID)
        {
            Result result = Result.Success;

            Category category = m_createComponent.Invoke("Welririx.Core.Snippets.Category") as Category;
            SnippetCollection snippetCollection = m_createComponent.Invoke("Welririx.Core.Snippets.SnippetCollection") as SnippetCollection;
            CategoryCollection collection = m_createComponent.Invoke("Welririx.Core.Snippets.CategoryCollection") as CategoryCollection;

            category.CategoryKey = parentCategory;
            result = category.LoadByKey();

            if (result.IsSuccess)
            {
                // A key of 0 is treated as the root, so a parentCategory of 0 loads the children
                // of category 1.
                collection.ParentCategory = ((parentCategory != 0) ? parentCategory : 1);
                collection.SetOrderBy("Name", OrderByDirection.Ascending);
                result += collection.Load();

                if (result.IsSuccess)
                {
                    foreach (Category cat in collection)
                    {
                        result += AddCategoryToTree(cat, parentNodeID);
                    }
                }

                // The snippet load still runs even if the category load above failed.
                snippetCollection.SetOrderBy("Name", OrderByDirection.Ascending);
                result += snippetCollection.Load(category);

                // Snippet nodes are added only when the combined result reports success and
                // ShowSnippets is on.
                if (result.IsSuccess && this.m_showSnippets)
                {
                    // The snippets are sorted by Name in memory as well, and ToArray materializes
                    // the list before any nodes are added.
                    var sortedSnippets = from s in snippetCollection.Cast<Snippet>() orderby s.Name select s;
                    foreach (Snippet snippet in sortedSnippets.ToArray())
                    {
                        result += AddSnippetToTree ( snippet, parentNodeID );
                    }
                }
            }
            return result;
        }
    }
}

// Stand-in for the Welririx framework: the page, its controls and the commands that change them.
using System;
using System.Collections.Generic;
using System.Linq;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// A server control of a view's markup, with the controls nested in it.
	/// </summary>
	public class Control
	{
		public string ID { get; set; }

		public List<Control> Controls { get; } = new List<Control>();

		public IEnumerable<Control> Descendants()
		{
			return Controls.SelectMany(control => new[] { control }.Concat(control.Descendants()));
		}

		public Control Find(string id)
		{
			return Descendants().FirstOrDefault(control => control.ID == id);
		}
	}

	public class EditBox : Control
	{
		public string Text { get; set; } = String.Empty;

		/// <summary>
		/// "Component.Property": the property of the registered component that the box shows and edits.
		/// </summary>
		public string Binding { get; set; }
	}

	public class Button : Control
	{
		public string Text { get; set; }

		public bool Disabled { get; set; }
	}

	public class NavigationBar : Control
	{
	}

	public class CheckBox : Control
	{
	}

	public class DropDownBox : Control
	{
	}

	public class GroupBox : Control
	{
	}

	public class Splitter : Control
	{
	}

	/// <summary>
	/// Holds the user control that SwapView loads; its controls are this container's.
	/// </summary>
	public class UserControlContainer : Control
	{
		public object View { get; set; }
	}

	public class MenuCommand : Control
	{
		public MenuCommand()
		{
		}

		public MenuCommand(string text, string handler)
		{
			Text = text;
			Handler = handler;
		}

		public string Text { get; set; }

		/// <summary>
		/// The applet's handler that the entry raises.
		/// </summary>
		public string Handler { get; set; }
	}

	public class MenuCommandCollection : List<MenuCommand>
	{
	}

	/// <summary>
	/// A tree node; its child nodes and its menu entries are its controls.
	/// </summary>
	public class TreeNodeWeb : Control
	{
		public TreeNodeWeb()
		{
		}

		public TreeNodeWeb(string nodeId, string text)
		{
			NodeId = nodeId;
			Text = text;
		}

		public string NodeId { get; set; }

		public string Text { get; set; }

		public string IconUrl { get; set; }

		public string ToolTip { get; set; }

		public bool MightHaveChildren { get; set; }
	}

	public class TreeSelectionState
	{
		/// <summary>
		/// The node that the user acted on, set by the host.
		/// </summary>
		public string ActionNodeId { get; set; } = String.Empty;
	}

	public class Tree : Control
	{
		public TreeSelectionState SelectionState { get; } = new TreeSelectionState();

		public TreeNodeWeb RootNode
		{
			get { return Controls.OfType<TreeNodeWeb>().FirstOrDefault(); }
		}

		public TreeNodeWeb FindNode(string nodeId)
		{
			return Descendants().OfType<TreeNodeWeb>().FirstOrDefault(node => node.NodeId == nodeId);
		}
	}

	/// <summary>
	/// The code-behind base of a page; Markup holds the controls of its markup. It is a
	/// TemplateControl, as ASP.NET's Page is: that Page would switch Mono to web.config settings.
	/// </summary>
	public class Page : System.Web.UI.TemplateControl
	{
		public string HeaderTitle { get; set; }

		public Control Markup { get; set; }

		public Result AddCommand(Command command)
		{
			return command.Execute(this);
		}
	}

	/// <summary>
	/// A change to the page's controls, applied by Page.AddCommand.
	/// </summary>
	public abstract class Command
	{
		internal abstract Result Execute(Page page);

		internal static Result WithNode(Page page, string treeId, string nodeId, Action<TreeNodeWeb> change)
		{
			Tree tree = page.Markup.Find(treeId) as Tree;
			TreeNodeWeb node = (tree == null) ? null : tree.FindNode(nodeId);
			if (node == null)
			{
				return Result.Failure(String.Format("Tree {0} has no node {1}.", treeId, nodeId));
			}
			change(node);
			return Result.Success;
		}
	}

	/// <summary>
	/// Removes the child nodes of a node.
	/// </summary>
	public class CmdResetNode : Command
	{
		private readonly string m_treeId;
		private readonly string m_nodeId;

		public CmdResetNode(string treeId, string nodeId)
		{
			m_treeId = treeId;
			m_nodeId = nodeId;
		}

		internal override Result Execute(Page page)
		{
			return WithNode(page, m_treeId, m_nodeId, node => node.Controls.RemoveAll(child => child is TreeNodeWeb));
		}
	}

	/// <summary>
	/// Adds a node under a parent node; the stand-in shows no selection, so selected is not used.
	/// </summary>
	public class CmdAddTreeNode : Command
	{
		private readonly string m_treeId;
		private readonly string m_parentNodeId;
		private readonly TreeNodeWeb m_node;

		public CmdAddTreeNode(string treeId, string parentNodeId, TreeNodeWeb node, bool selected)
		{
			m_treeId = treeId;
			m_parentNodeId = parentNodeId;
			m_node = node;
		}

		internal override Result Execute(Page page)
		{
			return WithNode(page, m_treeId, m_parentNodeId, parent => parent.Controls.Add(m_node));
		}
	}

	/// <summary>
	/// Gives a node its context menu, replacing the entries it had when clear is set.
	/// </summary>
	public class CmdAddTreeContextMenuCommands : Command
	{
		private readonly string m_treeId;
		private readonly string m_nodeId;
		private readonly bool m_clear;
		private readonly MenuCommandCollection m_commands;

		public CmdAddTreeContextMenuCommands(string treeId, string nodeId, bool clear, MenuCommandCollection commands)
		{
			m_treeId = treeId;
			m_nodeId = nodeId;
			m_clear = clear;
			m_commands = commands;
		}

		internal override Result Execute(Page page)
		{
			return WithNode(page, m_treeId, m_nodeId, node =>
			{
				if (m_clear)
				{
					node.Controls.RemoveAll(child => child is MenuCommand);
				}
				node.Controls.AddRange(m_commands);
			});
		}
	}

	/// <summary>
	/// Disables or enables a button inside a navigation bar.
	/// </summary>
	public class CmdSetInternalButtonDisabled : Command
	{
		private readonly string m_navigationBarId;
		private readonly string m_buttonId;
		private readonly bool m_disabled;

		public CmdSetInternalButtonDisabled(string navigationBarId, string buttonId, bool disabled)
		{
			m_navigationBarId = navigationBarId;
			m_buttonId = buttonId;
			m_disabled = disabled;
		}

		internal override Result Execute(Page page)
		{
			NavigationBar bar = page.Markup.Find(m_navigationBarId) as NavigationBar;
			Button button = (bar == null) ? null : bar.Find(m_buttonId) as Button;
			if (button == null)
			{
				return Result.Failure(String.Format("Navigation bar {0} has no button {1}.", m_navigationBarId, m_buttonId));
			}
			button.Disabled = m_disabled;
			return Result.Success;
		}
	}
}

namespace Welririx.UI.Web.Commands
{
	/// <summary>
	/// Stand-in: the views import this namespace and take nothing from it.
	/// </summary>
	public class CommandsPlaceholder
	{
	}
}

namespace Welririx.UI.Web.Events
{
	/// <summary>
	/// A handler that the framework raises with the arguments of the event, such as a dialog's close.
	/// </summary>
	public delegate Result EventDelegate(params object[] args);
}

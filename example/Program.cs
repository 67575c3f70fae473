// The host's part for the Code Snippets module: opens SnippetApplet through the Welririx stand-in,
// passes it the events typed on standard input, a line each, and prints the screen after each.
using System;
using System.Linq;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Core.Snippets.Example
{
	public static class Program
	{
		public static void Main()
		{
			VisualApplet applet;
			Result result = VisualApplet.Open("Welririx.Core.Snippets.SnippetApplet", AppDomain.CurrentDomain.BaseDirectory, out applet);
			Show(applet, result);
			for (string line; (line = Console.ReadLine()) != null; )
			{
				string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
				{
					continue;
				}
				Console.WriteLine("> " + line.Trim());
				try
				{
					Show(applet, Step(applet, words));
				}
				catch (Exception e)
				{
					Console.WriteLine("Error: {0}: {1}", e.GetType().Name, e.Message);
				}
			}
		}

		/// <summary>
		/// "type box text" types into an edit box; "Handler key" raises the handler with the
		/// number; "Handler nodeId" makes the node the tree's action node, then raises it.
		/// </summary>
		private static Result Step(VisualApplet applet, string[] words)
		{
			VisualApplet active = applet.Active;
			if (words[0] == "type" && words.Length > 1)
			{
				EditBox box = active.FindControl(words[1]) as EditBox;
				if (box == null)
				{
					return Result.Failure("There is no edit box " + words[1] + ".");
				}
				box.Text = (words.Length > 2) ? words[2] : String.Empty;
				return Result.Success;
			}
			int key;
			if (words.Length > 1 && int.TryParse(words[1], out key))
			{
				return applet.RaiseEvent(words[0], key);
			}
			TreeSelectionState state = active.GetControlValue("SnippetTree") as TreeSelectionState;
			if (words.Length > 1 && state != null)
			{
				state.ActionNodeId = words[1];
			}
			return applet.RaiseEvent(words[0]);
		}

		private static void Show(VisualApplet applet, Result result)
		{
			Console.WriteLine(result.IsSuccess ? "Result: success" : "Result: failed: " + result.Message);
			VisualApplet active = applet.Active;
			ChildVisualApplet dialog = active as ChildVisualApplet;
			Console.WriteLine((dialog == null) ? "Page: " + active.Page.HeaderTitle : String.Format("Dialog: {0} ({1}x{2})", dialog.ModalTitle, dialog.ModalWidth, dialog.ModalHeight));
			Button save = active.FindControl("SaveButton") as Button;
			if (save != null)
			{
				Console.WriteLine("Save: " + (save.Disabled ? "disabled" : "enabled"));
			}
			Tree tree = active.FindControl("SnippetTree") as Tree;
			if (tree != null)
			{
				ShowNode(tree.RootNode, "  ");
			}
			UserControlContainer view = active.FindControl("SnippetView") as UserControlContainer;
			if (view != null && view.View != null)
			{
				Console.WriteLine("SnippetView: " + view.View.GetType().Name);
			}
			foreach (EditBox box in active.Page.Markup.Descendants().OfType<EditBox>())
			{
				Console.WriteLine("  {0}: {1}", box.ID, box.Text);
			}
		}

		/// <summary>
		/// A node a line: id, text, + when it may have children, and its menu entries.
		/// </summary>
		private static void ShowNode(TreeNodeWeb node, string indent)
		{
			Console.WriteLine("{0}{1} \"{2}\"{3} [{4}]", indent, node.NodeId, node.Text, node.MightHaveChildren ? " +" : String.Empty,
				String.Join(", ", node.Controls.OfType<MenuCommand>().Select(command => command.Text + ": " + command.Handler)));
			foreach (TreeNodeWeb child in node.Controls.OfType<TreeNodeWeb>())
			{
				ShowNode(child, indent + "  ");
			}
		}
	}
}

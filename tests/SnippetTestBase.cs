using System;
using System.IO;
using System.Linq;
using Npgsql;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Welririx.Core.Snippets.Tests
{
	/// <summary>
	/// Each test starts from src/Snippets.sql and drives SnippetApplet as the host does.
	/// </summary>
	public abstract class SnippetTestBase
	{
		private const string m_connection = "Host=localhost;Database=snippets;Username=snippets;Password=snippets";

		protected VisualApplet m_applet;

		protected SnippetTestBase()
		{
			Sql(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Snippets.sql")));
		}

		protected static void Sql(string sql, params object[] values)
		{
			using (NpgsqlConnection connection = new NpgsqlConnection(m_connection))
			using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
			{
				for (int i = 0; i < values.Length; i++)
				{
					command.Parameters.AddWithValue("p" + i, values[i]);
				}
				connection.Open();
				command.ExecuteNonQuery();
			}
		}

		protected static object Scalar(string sql)
		{
			using (NpgsqlConnection connection = new NpgsqlConnection(m_connection))
			using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
			{
				connection.Open();
				return command.ExecuteScalar();
			}
		}

		protected void Open()
		{
			Assert.True(VisualApplet.Open("Welririx.Core.Snippets.SnippetApplet", AppDomain.CurrentDomain.BaseDirectory, out m_applet).IsSuccess);
		}

		/// <summary>
		/// Makes the node the action node of the active applet's tree, then raises the handler.
		/// </summary>
		protected Result Raise(string handler, string nodeId = null, params object[] args)
		{
			if (nodeId != null)
			{
				((TreeSelectionState) m_applet.Active.GetControlValue("SnippetTree")).ActionNodeId = nodeId;
			}
			return m_applet.RaiseEvent(handler, args);
		}

		protected void Type(string box, string text)
		{
			((EditBox) m_applet.Active.FindControl(box)).Text = text;
		}

		protected TreeNodeWeb Node(string nodeId)
		{
			return ((Tree) m_applet.Active.FindControl("SnippetTree")).FindNode(nodeId);
		}

		/// <summary>
		/// The node's children as "id text", in order.
		/// </summary>
		protected string[] Children(string nodeId)
		{
			return Node(nodeId).Controls.OfType<TreeNodeWeb>().Select(node => node.NodeId + " " + node.Text).ToArray();
		}

		protected bool SaveEnabled
		{
			get { return !((Button) m_applet.FindControl("SaveButton")).Disabled; }
		}

		/// <summary>
		/// The user control that SwapView loaded into the active applet's SnippetView.
		/// </summary>
		protected UserControlContainer SnippetView
		{
			get { return (UserControlContainer) m_applet.Active.FindControl("SnippetView"); }
		}

		protected string[] Menu(string nodeId)
		{
			return Node(nodeId).Controls.OfType<MenuCommand>().Select(command => command.Handler).ToArray();
		}
	}
}

// Stand-in for the Welririx framework: loads a view's markup into its code-behind, as ASP.NET does.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	/// <summary>
	/// A view is a directive whose Inherits names the code-behind class, then its controls as XML:
	/// each tag with runat="server" and the prefix wx is the control of that name, its attributes
	/// set as properties.
	/// </summary>
	internal static class ViewLoader
	{
		private static readonly Regex s_directive = new Regex("<%@(.*?)%>", RegexOptions.Singleline);
		private static readonly Regex s_inherits = new Regex("Inherits=\"([^\"]+)\"");

		internal static Result Load(string path, Control into, ComponentList components, out object view)
		{
			view = null;
			if (!File.Exists(path))
			{
				return Result.Failure("There is no view " + path + ".");
			}
			string markup = File.ReadAllText(path);
			view = Activator.CreateInstance(Moniker.Resolve(s_inherits.Match(markup).Groups[1].Value));
			into.Controls.Clear();
			if (view is Page)
			{
				((Page) view).Markup = into;
			}
			AddControls(XElement.Parse("<view xmlns:wx=\"Welririx\">" + s_directive.Replace(markup, String.Empty) + "</view>"), into, view);
			Bind(into, components, false);
			foreach (string step in new[] { "OnInit", "OnLoad" })
			{
				typeof(System.Web.UI.Control).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { EventArgs.Empty });
			}
			return Result.Success;
		}

		/// <summary>
		/// Copies between each bound edit box under root and the property of its registered
		/// component: into the boxes when a view loads, into the components when an event comes.
		/// </summary>
		internal static void Bind(Control root, ComponentList components, bool intoComponents)
		{
			foreach (EditBox box in root.Descendants().OfType<EditBox>().Where(box => box.Binding != null))
			{
				string[] binding = box.Binding.Split('.');
				IComponent component = components.GetByID(binding[0]);
				if (component == null)
				{
					continue;
				}
				PropertyInfo property = component.GetType().GetProperty(binding[1]);
				if (intoComponents)
				{
					property.SetValue(component, box.Text);
				}
				else
				{
					box.Text = (string) property.GetValue(component);
				}
			}
		}

		/// <summary>
		/// Nests the server controls as written and fills the code-behind field of each control's ID.
		/// </summary>
		private static void AddControls(XElement element, Control parent, object view)
		{
			foreach (XElement tag in element.Elements())
			{
				Control target = parent;
				if ((string) tag.Attribute("runat") == "server")
				{
					target = (Control) Activator.CreateInstance(typeof(Control).Assembly.GetType(typeof(Control).Namespace + "." + tag.Name.LocalName, true));
					foreach (XAttribute attribute in tag.Attributes().Where(attribute => attribute.Name != "runat"))
					{
						PropertyInfo property = target.GetType().GetProperty(attribute.Name.LocalName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
						property.SetValue(target, Convert.ChangeType(attribute.Value, property.PropertyType));
					}
					FieldInfo field = view.GetType().GetField(target.ID ?? String.Empty, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
					if (field != null)
					{
						field.SetValue(view, target);
					}
					parent.Controls.Add(target);
				}
				AddControls(tag, target, view);
			}
		}
	}
}

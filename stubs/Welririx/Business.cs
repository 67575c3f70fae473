// Stand-in for the Welririx framework: components created by moniker and the applet's component list.
using System;
using System.Collections.Generic;

namespace Welririx.Core.Business
{
	/// <summary>
	/// A data object that the framework creates by moniker.
	/// </summary>
	public interface IComponent
	{
		Result Update();
	}

	/// <summary>
	/// The components of an applet, each under an ID.
	/// </summary>
	public class ComponentList
	{
		private readonly Dictionary<string, IComponent> m_components = new Dictionary<string, IComponent>();

		/// <summary>
		/// Creates the class whose full name is the moniker.
		/// </summary>
		public static IComponent Create(string moniker)
		{
			return (IComponent) Activator.CreateInstance(Moniker.Resolve(moniker));
		}

		public void Add(string moniker, string id)
		{
			m_components[id] = Create(moniker);
		}

		/// <summary>
		/// Registers the component under its class name.
		/// </summary>
		public void Add(IComponent component)
		{
			m_components[component.GetType().Name] = component;
		}

		public IComponent GetByID(string id)
		{
			IComponent component;
			m_components.TryGetValue(id, out component);
			return component;
		}

		public void Clear()
		{
			m_components.Clear();
		}
	}

	/// <summary>
	/// A moniker is a full class name; a class not yet loaded is looked for in the assembly named
	/// as its namespace.
	/// </summary>
	internal static class Moniker
	{
		internal static Type Resolve(string moniker)
		{
			Type type = Type.GetType(moniker) ?? Type.GetType(moniker + ", " + moniker.Substring(0, Math.Max(0, moniker.LastIndexOf('.'))));
			if (type == null)
			{
				throw new TypeLoadException("No class is named " + moniker + ".");
			}
			return type;
		}
	}
}

// Stand-in for the Welririx framework: applets, their lifecycle, state, views and child dialogs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web
{
	/// <summary>
	/// A screen whose handlers the host raises by name, one event at a time; its fields are kept
	/// between events in its state.
	/// </summary>
	public abstract class VisualApplet
	{
		private readonly Dictionary<string, object> m_state = new Dictionary<string, object>();
		private readonly ComponentList m_compList = new ComponentList();
		internal ChildVisualApplet m_child;

		/// <summary>
		/// The folder of the views, given by the host.
		/// </summary>
		public string PagePath { get; set; }

		public Page Page { get; private set; }

		public ComponentList CompList
		{
			get { return m_compList; }
		}

		/// <summary>
		/// The applet that gets the events: the open dialog, else this one.
		/// </summary>
		public VisualApplet Active
		{
			get { return (m_child == null) ? this : m_child.Active; }
		}

		internal virtual bool IsOpen
		{
			get { return true; }
		}

		protected abstract string PageUrl { get; }

		/// <summary>
		/// Opens the applet of that moniker as the host does.
		/// </summary>
		public static Result Open(string moniker, string pagePath, out VisualApplet applet)
		{
			applet = (VisualApplet) Activator.CreateInstance(Moniker.Resolve(moniker));
			applet.PagePath = pagePath;
			return applet.Start(applet.InitView);
		}

		/// <summary>
		/// Raises the handler of that name on the active applet; each parameter gets the argument
		/// at its place, a params array the rest.
		/// </summary>
		public Result RaiseEvent(string handler, params object[] args)
		{
			VisualApplet applet = Active;
			MethodInfo method = applet.GetType().GetMethod(handler, BindingFlags.Public | BindingFlags.Instance);
			if (method == null || method.ReturnType != typeof(Result))
			{
				return Result.Failure(String.Format("{0} has no handler {1}.", applet.GetType().Name, handler));
			}
			object[] values = method.GetParameters().Select((parameter, i) => parameter.IsDefined(typeof(ParamArrayAttribute), false) ? args.Skip(i).ToArray() : args.ElementAtOrDefault(i)).ToArray();
			return applet.HandleEvent(() =>
			{
				try
				{
					return (Result) method.Invoke(applet, values);
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					throw;
				}
			});
		}

		public Control FindControl(string id)
		{
			return Page.Markup.Find(id);
		}

		/// <summary>
		/// The value of a control: for a tree, its selection state.
		/// </summary>
		public object GetControlValue(string id)
		{
			Tree tree = FindControl(id) as Tree;
			return (tree == null) ? null : tree.SelectionState;
		}

		public virtual Result InitView()
		{
			return Result.Success;
		}

		protected virtual Result SetDefaultValues()
		{
			return Result.Success;
		}

		protected virtual Result InitialLoad()
		{
			return Result.Success;
		}

		protected virtual Result RetrieveStateSettings()
		{
			return Result.Success;
		}

		protected virtual void SaveStateSettings(bool final)
		{
		}

		protected virtual void CleanUpStateSettings()
		{
		}

		protected void SaveStateValue(string id, object value)
		{
			m_state[id] = value;
		}

		protected object GetStateValue(string id)
		{
			object value;
			m_state.TryGetValue(id, out value);
			return value;
		}

		protected void ClearStateValue(string id)
		{
			m_state.Remove(id);
		}

		protected IComponent NewComponent(string moniker)
		{
			return ComponentList.Create(moniker);
		}

		protected Result SetViewPage(string path)
		{
			object view;
			Result result = ViewLoader.Load(path, new Control(), CompList, out view);
			if (result.IsSuccess)
			{
				Page = (Page) view;
			}
			return result;
		}

		/// <summary>
		/// Loads a user control into the UserControlContainer of that ID.
		/// </summary>
		protected Result SwapView(string id, string path)
		{
			UserControlContainer container = FindControl(id) as UserControlContainer;
			if (container == null)
			{
				return Result.Failure("The view has no container " + id + ".");
			}
			object view;
			Result result = ViewLoader.Load(path, container, CompList, out view);
			container.View = view;
			return result;
		}

		/// <summary>
		/// Opens a dialog that gets the events until it closes, then raises onClose on this applet.
		/// </summary>
		protected Result CallChildApplet(string moniker, EventDelegate onClose, object key)
		{
			ChildVisualApplet child = (ChildVisualApplet) Activator.CreateInstance(Moniker.Resolve(moniker));
			child.PagePath = PagePath;
			child.Attach(this, onClose);
			m_child = child;
			return child.Start(() => child.InitView(key));
		}

		/// <summary>
		/// The order is the framework's: the defaults, the view, the first load, then the state.
		/// </summary>
		internal Result Start(Func<Result> initView)
		{
			Result result = SetDefaultValues();
			result += initView();
			result += InitialLoad();
			SaveStateSettings(false);
			return result;
		}

		/// <summary>
		/// One event: the state is read back, the bound edit boxes' text goes into their components,
		/// the handler runs, and the state is saved while the applet is still open.
		/// </summary>
		internal Result HandleEvent(Func<Result> handler)
		{
			RetrieveStateSettings();
			ViewLoader.Bind(Page.Markup, CompList, true);
			Result result = handler();
			if (IsOpen)
			{
				SaveStateSettings(false);
			}
			return result;
		}
	}

	/// <summary>
	/// A modal dialog opened by CallChildApplet with a key.
	/// </summary>
	public abstract class ChildVisualApplet : VisualApplet
	{
		private VisualApplet m_parent;
		private EventDelegate m_onClose;

		public int ModalWidth { get; private set; }

		public int ModalHeight { get; private set; }

		public string ModalTitle { get; private set; }

		internal override bool IsOpen
		{
			get { return m_parent.m_child == this; }
		}

		public abstract Result InitView(object key);

		public abstract Result DefaultCancelRule();

		internal void Attach(VisualApplet parent, EventDelegate onClose)
		{
			m_parent = parent;
			m_onClose = onClose;
		}

		protected Result OpenModalWindow(string path, int width, int height, string title)
		{
			ModalWidth = width;
			ModalHeight = height;
			ModalTitle = title;
			return SetViewPage(path);
		}

		/// <summary>
		/// Cleans up the state, closes the dialog and raises onClose with the arguments as an event
		/// of the parent.
		/// </summary>
		protected Result CloseModalView(params object[] args)
		{
			CleanUpStateSettings();
			m_parent.m_child = null;
			return m_parent.HandleEvent(() => m_onClose(args));
		}
	}
}

// Stand-in for the host program's system UI (QuataTro.UI.Sys): the component proxy that a plug-in derives
// from, the editor frame base, the upgrade-on-open dialog and the Finder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.DocumentView;
using QuataTro.InternalInterfaces;
using QuataTro.UI.Automation;
using QuataTro.Util;

namespace QuataTro.UI.Sys
{
	public interface IComponentFrameWnd
	{
		ILocatable CurrentLocation { get; }
	}

	/// <summary>
	/// What the host holds for one component of its workspace.
	/// </summary>
	public class ComponentProxy
	{
		private object m_Component;
		internal IWorkspace m_Workspace;

		public object Component
		{
			get { return m_Component; }
			set { m_Component = value; }
		}

		public IWorkspace Workspace
		{
			get { return m_Workspace; }
		}

		public ISystem Sys
		{
			get { return m_Workspace != null ? m_Workspace.Sys : null; }
		}

		public string Name
		{
			get { return m_Component != null ? GetName() : null; }
		}

		public bool IsDevice
		{
			get { return m_Component is QuataTro.CommonInterfaces.IDeviceInfo; }
		}

		public virtual void Initialize(object component)
		{
			m_Component = component;
		}

		public virtual string GetName()
		{
			return m_Component != null ? m_Component.ToString() : null;
		}

		public virtual Bitmap GetBitmap()
		{
			return null;
		}

		public virtual IComponentFrameWnd CreateViewer(Form parentForm)
		{
			return null;
		}

		public virtual bool IsLibraryContainer
		{
			get { return false; }
		}

		public virtual PropGridDataObjectProxy Properties
		{
			get { return null; }
		}

		public virtual ISystemComponent LoadComponent(IErrorContext errorContext, object refer)
		{
			return null;
		}

		public virtual Locator Location
		{
			get { return null; }
		}

		public virtual bool CanRename(bool closeViews, string newName)
		{
			return !String.IsNullOrEmpty(newName);
		}

		public virtual string ComponentFilePath
		{
			get { return null; }
		}

		public virtual string ComponentTypeName
		{
			get { return ""; }
		}
	}

	/// <summary>
	/// The host's editor window base: document, error log, title, navigation, bookmarks and File > Close.
	/// </summary>
	public partial class ComponentFrameWnd : Form, IComponentFrameWnd, IView
	{
		protected object m_RootDataObject;
		protected IErrorContext m_ErrorContext;
		protected UndoRedoList m_UndoRedoDropDownList;
		private IWorkspace m_Workspace;
		private ComponentProxy m_Component;
		private DocumentBase m_Document;

		public ComponentFrameWnd() {}

		public virtual bool InitializeView(Form parentForm, IWorkspace workspace, ComponentProxy component)
		{
			m_Workspace = workspace;
			m_Component = component;
			if (m_Document != null && !m_Document.Views.Contains(this))
				m_Document.Views.Add(this);
			return true;
		}

		public IWorkspace Workspace
		{
			get { return m_Workspace; }
		}

		public ComponentProxy Component
		{
			get { return m_Component; }
		}

		public DocumentBase ComponentDoc
		{
			get { return m_Document; }
			set { m_Document = value; }
		}

		public IDocument Document
		{
			get { return m_Document; }
		}

		IDocument IView.Document
		{
			set { }
		}

		public virtual IErrorContext ErrorContext
		{
			get { return m_ErrorContext; }
			set { m_ErrorContext = value; }
		}

		public virtual string HelpFileRootName
		{
			get { return "Editor"; }
		}

		public virtual ILocatable CurrentLocation
		{
			get { return null; }
		}

		/// <summary>
		/// Selects the object at the locator; the frame's own object sits at the level of the component.
		/// </summary>
		public bool NavigateTo(Locator loc)
		{
			Locator own = m_Component != null ? m_Component.Location : null;
			if (loc == null || own == null || loc.Count < own.Count || !new Locator(loc, own.Count).Equals(own))
				return false;
			return NavigateToPhase2(loc, own.Count - 1);
		}

		public virtual bool NavigateToPhase2(Locator loc, int level)
		{
			return true;
		}

		public virtual void OnUpdate(object sender, object hint, Enum flags)
		{
			if (flags is UpdateFlag && (((UpdateFlag)flags) & UpdateFlag.FrameWindowTextUpdate) != 0)
				ResetTitle();
		}

		public virtual void ActivateLogTab(bool clear) {}

		/// <summary>
		/// "<root>[_<language>].chm" beside the program, the language's file only where it exists.
		/// </summary>
		protected string LocalizedHelpFileName()
		{
			string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
			string path = Path.Combine(Application.StartupPath, HelpFileRootName + "_" + language + ".chm");
			if (language == "en" || !File.Exists(path))
				path = Path.Combine(Application.StartupPath, HelpFileRootName + ".chm");
			return path;
		}

		/// <summary>
		/// The component's name, with "*" while the document is modified.
		/// </summary>
		protected void ResetTitle()
		{
			string name = m_Component != null ? m_Component.GetName() : "";
			Text = name + (m_Document != null && m_Document.CTS.IsDirty() ? " *" : "");
		}

		protected void OnCommandExecuted(UICommand cmd)
		{
			if (!IsDisposed)
				ResetTitle();
		}

		protected void OnFileClose(UICommand cmd)
		{
			Close();
		}

		protected bool CheckOKToSaveVersion()
		{
			return true;
		}

		/// <summary>
		/// Loading the window makes the container resolve the block types its user blocks use.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			QuataTro.Host.LibraryContainer container = m_RootDataObject as QuataTro.Host.LibraryContainer;
			if (container != null)
				container.ResolveBlocks();
			base.OnLoad(e);
		}

		void IView.Close()
		{
			RemoveFromWorkspace();
			Close();
		}

		protected override void OnClosed(EventArgs e)
		{
			RemoveFromWorkspace();
			base.OnClosed(e);
		}

		private void RemoveFromWorkspace()
		{
			QuataTro.Host.HostWorkspace workspace = m_Workspace as QuataTro.Host.HostWorkspace;
			if (workspace != null)
				workspace.RemoveView(this);
		}
	}
}

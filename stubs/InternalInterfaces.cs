// Stand-in for the host program's internal interfaces (QuataTro.InternalInterfaces) that editor frames
// implement, and for the property grid proxy of the host's automation UI (QuataTro.UI.Automation).
using System;
using System.Collections.Generic;
using System.Resources;
using QuataTro.Automation;
using QuataTro.DocumentView;
using QuataTro.Util;

namespace QuataTro.InternalInterfaces
{
	public interface IVectorableUI
	{
		ILocatable CurrentLocation { get; }
	}

	public interface IHistoryItem
	{
		Locator Location { get; }
	}

	public interface IHistoryLog
	{
		void AddHistoryLocation(IVectorableUI locator);
		void AddHistoryLocation(IVectorableUI locator, bool bPrepend);
		int HistoryPosition { get; set; }
		int HistoryCount { get; }
		List<IHistoryItem> HistoryItems { get; }
		bool HistoryGotoInProgress { get; }
	}

	public interface IInfoWindow
	{
		string Info { set; }
		string Url { set; }
		void NavigateToUrl(string url, string alternateText);
	}

	public interface ISearchWindow
	{
		void ActivateSearchTab();
		void SeachFoundNewItem(object sender, SearchResultsEventArgs srea);
		void ActivateLogTab(bool clear);
	}

	public interface IWhereUsedViewer
	{
		IVariable WhereUsedVariable { get; set; }
	}
}

namespace QuataTro.UI.Automation
{
	/// <summary>
	/// Wraps an object for a PropertyGrid: only the properties with a display name in the resources show.
	/// </summary>
	public class PropGridDataObjectProxy
	{
		private object m_DataObject;
		private ResourceManager m_Resources;
		private IWorkspace m_Workspace;
		private Type m_Type;
		private PropertyEditorCreateHandler m_EditorHandler;

		public PropGridDataObjectProxy(object dataObject, ResourceManager resources, IWorkspace workspace, Type type)
		{
			m_DataObject = dataObject;
			m_Resources = resources;
			m_Workspace = workspace;
			m_Type = type;
		}

		public PropertyEditorCreateHandler EditorHandler
		{
			set { m_EditorHandler = value; }
		}
	}
}

// Stand-in for the host program's internal interfaces (QuataTro.InternalInterfaces) that editor frames
// implement, and for the property grid proxy of the host's automation UI (QuataTro.UI.Automation).
using System;
using System.Collections.Generic;
using System.ComponentModel;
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
	/// Wraps an object for a PropertyGrid: only the properties of the type with a display name in the resources
	/// ("<type name><property>DisplayName", with its Category and Description) show.
	/// </summary>
	public class PropGridDataObjectProxy : CustomTypeDescriptor
	{
		private PropertyDescriptorCollection m_Properties = new PropertyDescriptorCollection(null);
		private PropertyEditorCreateHandler m_EditorHandler;

		public PropGridDataObjectProxy(object dataObject, ResourceManager resources, IWorkspace workspace, Type type)
		{
			foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(type))
			{
				string key = type.Name + property.Name;
				string name = resources.GetString(key + "DisplayName");
				if (name != null)
					m_Properties.Add(new ObjectPropertyDescriptor(property, new Attribute[] { new DisplayNameAttribute(name),
						new CategoryAttribute(resources.GetString(key + "Category")), new DescriptionAttribute(resources.GetString(key + "Description")) },
						dataObject, new object[] { dataObject }, delegate(object[] objects, string propertyName) { return m_EditorHandler != null ? m_EditorHandler(objects, propertyName) : null; }));
			}
		}

		public PropertyEditorCreateHandler EditorHandler
		{
			set { m_EditorHandler = value; }
		}

		public override PropertyDescriptorCollection GetProperties()
		{
			return m_Properties;
		}

		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return m_Properties;
		}
	}
}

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
		private object m_DataObject;
		private PropertyDescriptorCollection m_Properties = new PropertyDescriptorCollection(null);
		private PropertyEditorCreateHandler m_EditorHandler;

		public PropGridDataObjectProxy(object dataObject, ResourceManager resources, IWorkspace workspace, Type type)
		{
			m_DataObject = dataObject;
			foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(type))
			{
				string key = type.Name + property.Name;
				string name = resources.GetString(key + "DisplayName");
				if (name != null)
					m_Properties.Add(new ResourcePropertyDescriptor(this, property, new Attribute[] { new DisplayNameAttribute(name),
						new CategoryAttribute(resources.GetString(key + "Category")), new DescriptionAttribute(resources.GetString(key + "Description")) }));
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

		/// <summary>
		/// A property of the wrapped object under the resources' names; its editor is the one EditorHandler picks, else the default.
		/// </summary>
		private class ResourcePropertyDescriptor : PropertyDescriptor
		{
			private PropGridDataObjectProxy m_Owner;
			private PropertyDescriptor m_Property;

			public ResourcePropertyDescriptor(PropGridDataObjectProxy owner, PropertyDescriptor property, Attribute[] attributes)
				: base(property, attributes)
			{
				m_Owner = owner;
				m_Property = property;
			}

			public override Type ComponentType { get { return typeof(PropGridDataObjectProxy); } }
			public override Type PropertyType { get { return m_Property.PropertyType; } }
			public override bool IsReadOnly { get { return m_Property.IsReadOnly; } }
			public override bool CanResetValue(object component) { return false; }
			public override void ResetValue(object component) {}
			public override bool ShouldSerializeValue(object component) { return false; }
			public override object GetValue(object component) { return m_Property.GetValue(m_Owner.m_DataObject); }
			public override void SetValue(object component, object value) { m_Property.SetValue(m_Owner.m_DataObject, value); }

			public override object GetEditor(Type editorBaseType)
			{
				object editor = m_Owner.m_EditorHandler != null ? m_Owner.m_EditorHandler(new object[] { m_Owner.m_DataObject }, Name) : null;
				return editor ?? m_Property.GetEditor(editorBaseType);
			}
		}
	}
}

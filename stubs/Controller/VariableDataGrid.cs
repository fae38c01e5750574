// Stand-in for the controller editor's variable grid (QuataTro.UI.Controller.VariableDataGrid): one row per item,
// columns from the item type's properties, edits written back to the objects and recorded in the document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.DocumentView;
using QuataTro.InternalInterfaces;
using QuataTro.Util;

namespace QuataTro.UI.Controller
{
	public class VariableDataGridColumnDescriptor
	{
		private string m_PropertyName;
		private string m_ColumnName;
		private string m_HeaderText;
		private string m_ToolTip;
		private bool m_ReadOnly;
		private Type m_ParentObjectType;
		private VariableDataGrid.GetParentObjectHandler m_GetParentObject;

		public VariableDataGridColumnDescriptor(string propertyName)
		{
			m_PropertyName = propertyName;
			m_ColumnName = propertyName;
		}

		public string PropertyName { get { return m_PropertyName; } }
		public string ColumnName { get { return m_ColumnName; } set { m_ColumnName = value; } }
		public string ColumnHeaderText { get { return m_HeaderText; } set { m_HeaderText = value; } }
		public string ColumnToolTipHelpText { get { return m_ToolTip; } set { m_ToolTip = value; } }
		public bool ReadOnly { get { return m_ReadOnly; } set { m_ReadOnly = value; } }
		public Type ParentObjectType { get { return m_ParentObjectType; } set { m_ParentObjectType = value; } }
		public VariableDataGrid.GetParentObjectHandler GetParentObjectCallback { get { return m_GetParentObject; } set { m_GetParentObject = value; } }
	}

	public class VariableDataGrid : UserControl
	{
		public delegate object CreateNewObjectHandler();
		public delegate void AddObjectHandler(object newObject);
		public delegate void RemoveObjectHandler(object obj);
		public delegate bool IsVisibleObjectHandler(object rowObj);
		public delegate object GetParentObjectHandler(object obj, string propertyName);

		private DataGridView m_Grid = new DataGridView();
		private Type m_ItemType;
		private IDocument m_Document;
		private ResourceManager m_Resources;
		private IEnumerable m_Items;
		private List<string> m_Removed = new List<string>();
		private List<KeyValuePair<VariableDataGridColumnDescriptor, int>> m_Inserted = new List<KeyValuePair<VariableDataGridColumnDescriptor, int>>();
		private Dictionary<string, bool> m_Access = new Dictionary<string, bool>();
		private List<VariableDataGridColumnDescriptor> m_Columns = new List<VariableDataGridColumnDescriptor>();
		private CreateNewObjectHandler m_Create;
		private AddObjectHandler m_Add;
		private RemoveObjectHandler m_Remove;
		private IsVisibleObjectHandler m_IsVisible;
		private PropertyEditorCreateHandler m_EditorCreate;
		private PropertyGrid m_PropertyGrid;
		private bool m_AllowAddNewRow;
		private bool m_AllowCut = true;
		private bool m_PrimaryOnlyOnAppend;
		private bool m_Loading;
		private bool m_Committing;

		public event PropertyEditorValueChangedHandler ValueChanged;

		public VariableDataGrid(Type itemType, IDocument document, object arg3, string typeName)
		{
			m_ItemType = itemType;
			m_Document = document;
			m_Grid.Dock = DockStyle.Fill;
			m_Grid.AllowUserToAddRows = false;
			m_Grid.AllowUserToDeleteRows = false;
			m_Grid.RowHeadersWidth = 24;
			m_Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			m_Grid.CellEndEdit += Grid_CellEndEdit;
			m_Grid.CellBeginEdit += delegate(object sender, DataGridViewCellCancelEventArgs e)
			{
				object row = m_Grid.Rows[e.RowIndex].Tag;
				IModifiable target = row != null ? Target(row, m_Columns[e.ColumnIndex]) as IModifiable : null;
				e.Cancel = target != null && target.GetPropertyModifiableInfo(m_Columns[e.ColumnIndex].PropertyName, false).Modifiable != Modifiable.Modifiable;
			};
			m_Grid.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyCode != Keys.Delete || m_Grid.IsCurrentCellInEditMode || !m_AllowCut || m_Remove == null)
					return;
				foreach (object obj in SelectedObjects)
					DeleteObject(obj);
				e.Handled = true;
				Reload();
				OnSelectionChanged();
			};
			m_Grid.SelectionChanged += delegate { OnSelectionChanged(); };
			Controls.Add(m_Grid);
		}

		public DataGridView Grid { get { return m_Grid; } }
		public ResourceManager Resources { set { m_Resources = value; } }
		public CreateNewObjectHandler CreateNewObjectCallback { set { m_Create = value; } }
		public AddObjectHandler AddObjectCallback { set { m_Add = value; } }
		public RemoveObjectHandler RemoveObjectCallback { set { m_Remove = value; } }
		public IsVisibleObjectHandler IsVisibleCallback { set { m_IsVisible = value; } }
		public PropertyEditorCreateHandler PropertyGridEditorCreateCallback { set { m_EditorCreate = value; } }
		public bool AllowAddNewRow { set { m_AllowAddNewRow = value; } }
		public bool AllowCut { set { m_AllowCut = value; } }
		public bool AllButPrimaryColumnReadOnlyOnAppendRow { set { m_PrimaryOnlyOnAppend = value; } }

		public PropertyGrid PropertyGrid
		{
			set
			{
				if (m_PropertyGrid != null)
					m_PropertyGrid.PropertyValueChanged -= PropertyGrid_PropertyValueChanged;
				m_PropertyGrid = value;
				if (m_PropertyGrid != null)
					m_PropertyGrid.PropertyValueChanged += PropertyGrid_PropertyValueChanged;
			}
		}

		public IEnumerable Items
		{
			get { return m_Items; }
			set
			{
				m_Items = value;
				Reload();
			}
		}

		/// <summary>
		/// The row objects in order: the items (a dictionary's values) that IsVisibleCallback accepts.
		/// </summary>
		public List<object> Rows
		{
			get
			{
				List<object> rows = new List<object>();
				IEnumerable items = m_Items is IDictionary ? ((IDictionary)m_Items).Values : m_Items;
				if (items != null)
					foreach (object item in items)
						if (m_IsVisible == null || m_IsVisible(item))
							rows.Add(item);
				return rows;
			}
		}

		public List<VariableDataGridColumnDescriptor> Columns
		{
			get { return m_Columns; }
		}

		public void RemoveColumn(string propertyName)
		{
			m_Removed.Add(propertyName);
			m_Inserted.RemoveAll(delegate(KeyValuePair<VariableDataGridColumnDescriptor, int> c) { return c.Key.ColumnName == propertyName; });
		}

		public void InsertColumn(VariableDataGridColumnDescriptor descriptor, int index)
		{
			m_Inserted.Add(new KeyValuePair<VariableDataGridColumnDescriptor, int>(descriptor, index));
		}

		/// <summary>
		/// Shows (true) or hides (false) the column of a property, one the item type may not declare.
		/// </summary>
		public void ColumnSetAccess(string propertyName, bool b)
		{
			m_Access[propertyName] = b;
			if (m_Items != null)
				Reload();
		}

		private static bool IsSimple(Type type)
		{
			return type == typeof(string) || type.IsPrimitive || type.IsEnum || type == typeof(decimal);
		}

		private List<string> DefaultProperties(List<object> rows)
		{
			List<string> names = new List<string>();
			List<Type> types = new List<Type>();
			types.Add(m_ItemType);
			if (m_ItemType.IsInterface)
				types.AddRange(m_ItemType.GetInterfaces());
			foreach (Type type in types)
				foreach (PropertyInfo property in type.GetProperties())
					if (IsSimple(property.PropertyType) && !names.Contains(property.Name))
						names.Add(property.Name);
			if (names.Count == 0 && rows.Count > 0)
				foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(rows[0]))
					if (property.IsBrowsable && IsSimple(property.PropertyType))
						names.Add(property.Name);
			if (names.Remove("Name"))
				names.Insert(0, "Name");
			return names;
		}

		private string Header(string propertyName)
		{
			string header = m_Resources != null ? m_Resources.GetString(m_ItemType.Name + propertyName + "DisplayName") : null;
			return String.IsNullOrEmpty(header) ? propertyName : header;
		}

		private void BuildColumns(List<object> rows)
		{
			m_Columns.Clear();
			List<string> names = DefaultProperties(rows);
			foreach (KeyValuePair<string, bool> access in m_Access)
			{
				if (!access.Value)
					names.Remove(access.Key);
				else if (!names.Contains(access.Key))
					names.Add(access.Key);
			}
			foreach (string name in names)
			{
				if (m_Removed.Contains(name))
					continue;
				VariableDataGridColumnDescriptor column = new VariableDataGridColumnDescriptor(name);
				column.ColumnHeaderText = Header(name);
				m_Columns.Add(column);
			}
			foreach (KeyValuePair<VariableDataGridColumnDescriptor, int> inserted in m_Inserted)
				m_Columns.Insert(Math.Min(inserted.Value, m_Columns.Count), inserted.Key);
		}

		private object Target(object row, VariableDataGridColumnDescriptor column)
		{
			return column.GetParentObjectCallback != null ? column.GetParentObjectCallback(row, column.PropertyName) : row;
		}

		/// <summary>
		/// The column's property of the row object (or of its parent object, the target).
		/// </summary>
		private PropertyDescriptor Property(object row, VariableDataGridColumnDescriptor column, out object target)
		{
			target = Target(row, column);
			return target != null ? TypeDescriptor.GetProperties(target)[column.PropertyName] : null;
		}

		/// <summary>
		/// The append row: a last row without object (marked *), there when new objects may be made.
		/// </summary>
		private void AddAppendRow()
		{
			if (m_AllowAddNewRow && m_Create != null && m_Add != null)
				FillRow(m_Grid.Rows[m_Grid.Rows.Add()]);
		}

		/// <summary>
		/// Reloads the rows; while a cell edit is being committed, once that is over.
		/// </summary>
		public override void Refresh()
		{
			if (m_Committing)
			{
				BeginInvoke(new MethodInvoker(Refresh));
				return;
			}
			Reload();
			base.Refresh();
		}

		private void Reload()
		{
			m_Loading = true;
			try
			{
				List<object> rows = Rows;
				BuildColumns(rows);
				m_Grid.Rows.Clear();
				m_Grid.Columns.Clear();
				foreach (VariableDataGridColumnDescriptor column in m_Columns)
				{
					int index = m_Grid.Columns.Add(column.ColumnName, column.ColumnHeaderText ?? column.ColumnName);
					m_Grid.Columns[index].ToolTipText = column.ColumnToolTipHelpText;
				}
				foreach (object row in rows)
				{
					DataGridViewRow gridRow = m_Grid.Rows[m_Grid.Rows.Add()];
					gridRow.Tag = row;
					FillRow(gridRow);
				}
				AddAppendRow();
				m_Grid.ClearSelection();
			}
			finally
			{
				m_Loading = false;
			}
		}

		private void FillRow(DataGridViewRow gridRow)
		{
			object row = gridRow.Tag;
			gridRow.HeaderCell.Value = row == null ? "*" : null;
			for (int i = 0; i < m_Columns.Count; i++)
			{
				object target = null;
				PropertyDescriptor property = row != null ? Property(row, m_Columns[i], out target) : null;
				gridRow.Cells[i].Value = property != null ? property.GetValue(target) : null;
				gridRow.Cells[i].ReadOnly = row != null ? m_Columns[i].ReadOnly || property == null || property.IsReadOnly
					: i > 0 && m_PrimaryOnlyOnAppend;
			}
		}

		public void NavigateToObject(object obj, bool b)
		{
			foreach (DataGridViewRow row in m_Grid.Rows)
			{
				if (row.Tag == obj)
				{
					m_Grid.ClearSelection();
					row.Selected = true;
					if (row.Cells.Count > 0)
						m_Grid.CurrentCell = row.Cells[0];
				}
			}
		}

		private DocumentBase Doc
		{
			get { return m_Document as DocumentBase; }
		}

		/// <summary>
		/// Writes a value into the row object's property as one undoable change of the document.
		/// </summary>
		public void SetValue(object row, VariableDataGridColumnDescriptor column, object value)
		{
			object target;
			PropertyDescriptor property = Property(row, column, out target);
			object oldValue = property.GetValue(target);
			object newValue = value is string && property.PropertyType != typeof(string)
				? property.Converter.ConvertFromString((string)value) : value;
			if (Equals(oldValue, newValue))
				return;
			property.SetValue(target, newValue);
			if (Doc != null)
			{
				Doc.CTS.SetModified(UndoRecord_PropertyChange.Step(target, property, oldValue, newValue), this);
				Doc.UpdateAllViews(this, row, UpdateFlag.ObjectModified);
			}
			if (ValueChanged != null)
				ValueChanged(this, row, column.PropertyName, newValue);
		}

		internal void Record(string name, MethodInvoker undo, MethodInvoker redo)
		{
			if (Doc == null)
				return;
			UndoRecord_Multiple record = new UndoRecord_Multiple(name);
			record.UndoRecords.Add(new CallbackRecord(name, undo, redo));
			Doc.CTS.SetModified(record, this);
		}

		/// <summary>
		/// A new object from CreateNewObjectCallback, added through AddObjectCallback.
		/// </summary>
		public object AppendNewObject()
		{
			object obj = m_Create();
			m_Add(obj);
			Record("Add", delegate { m_Remove(obj); }, delegate { m_Add(obj); });
			if (Doc != null)
				Doc.UpdateAllViews(this, obj, UpdateFlag.ObjectAdded);
			return obj;
		}

		public void DeleteObject(object obj)
		{
			if (obj == null || m_Remove == null)
				return;
			m_Remove(obj);
			Record("Delete", delegate { m_Add(obj); }, delegate { m_Remove(obj); });
			if (Doc != null)
				Doc.UpdateAllViews(this, obj, UpdateFlag.ObjectDeleted);
		}

		/// <summary>
		/// An edited cell writes its value back; a value entered in the append row makes the new object first.
		/// </summary>
		private void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			DataGridViewRow row = m_Grid.Rows[e.RowIndex];
			object value = row.Cells[e.ColumnIndex].Value;
			if (row.Tag == null && Convert.ToString(value).Length == 0)
				return;
			m_Committing = true;
			try
			{
				if (row.Tag == null)
				{
					row.Tag = AppendNewObject();
					AddAppendRow();
				}
				SetValue(row.Tag, m_Columns[e.ColumnIndex], value);
			}
			catch (Exception ex)
			{
				ExceptionMessageBox.Show(this, ex);
			}
			FillRow(row);
			m_Committing = false;
		}

		public List<object> SelectedObjects
		{
			get
			{
				List<object> selected = new List<object>();
				foreach (DataGridViewRow row in m_Grid.SelectedRows)
					if (row.Tag != null)
						selected.Add(row.Tag);
				return selected;
			}
		}

		private void OnSelectionChanged()
		{
			if (m_Loading)
				return;
			List<object> selected = SelectedObjects;
			if (m_PropertyGrid != null)
			{
				object[] wrappers = new object[selected.Count];
				for (int i = 0; i < selected.Count; i++)
					wrappers[i] = new EditorTypeDescriptor(selected[i], selected.ToArray(), m_EditorCreate, this);
				m_PropertyGrid.SelectedObjects = wrappers;
			}
			IWhereUsedViewer whereUsed = FindForm() as IWhereUsedViewer;
			if (whereUsed != null && selected.Count == 1 && selected[0] is IVariable)
				whereUsed.WhereUsedVariable = (IVariable)selected[0];
		}

		/// <summary>
		/// An edit of the rows shown in the PropertyGrid (recorded by their descriptors) shows in the grid.
		/// </summary>
		private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			EditorTypeDescriptor.EditorPropertyDescriptor property = e.ChangedItem.PropertyDescriptor as EditorTypeDescriptor.EditorPropertyDescriptor;
			if (property == null)
				return;
			Reload();
			NavigateToObject(property.Object, true);
		}

		protected override void Dispose(bool disposing)
		{
			PropertyGrid = null;
			base.Dispose(disposing);
		}

		private class CallbackRecord : IUndoRecord
		{
			private string m_Name;
			private MethodInvoker m_Undo;
			private MethodInvoker m_Redo;

			public CallbackRecord(string name, MethodInvoker undo, MethodInvoker redo)
			{
				m_Name = name;
				m_Undo = undo;
				m_Redo = redo;
			}

			public string Name { get { return m_Name; } }
			public void Undo() { m_Undo(); }
			public void Redo() { m_Redo(); }
		}
	}

	/// <summary>
	/// Shows an object in a PropertyGrid with the editors that the grid's editor callback picks for its
	/// properties; where the callback answers null, the property keeps its default editor. Edits are
	/// recorded in the grid's document.
	/// </summary>
	public class EditorTypeDescriptor : CustomTypeDescriptor
	{
		private object m_Object;
		private object[] m_Selection;
		private PropertyEditorCreateHandler m_Create;
		private VariableDataGrid m_Grid;

		public EditorTypeDescriptor(object obj, object[] selection, PropertyEditorCreateHandler create, VariableDataGrid grid)
			: base(TypeDescriptor.GetProvider(obj).GetTypeDescriptor(obj))
		{
			m_Object = obj;
			m_Selection = selection;
			m_Create = create;
			m_Grid = grid;
		}

		public object Object { get { return m_Object; } }

		public override object GetPropertyOwner(PropertyDescriptor pd)
		{
			return m_Object;
		}

		public override PropertyDescriptorCollection GetProperties()
		{
			return GetProperties(null);
		}

		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
			foreach (PropertyDescriptor property in base.GetProperties(attributes))
				properties.Add(new EditorPropertyDescriptor(property, this));
			return new PropertyDescriptorCollection(properties.ToArray());
		}

		/// <summary>
		/// A property whose change in the PropertyGrid is recorded as an undoable change of the grid's document.
		/// </summary>
		internal class EditorPropertyDescriptor : ObjectPropertyDescriptor
		{
			private VariableDataGrid m_Grid;

			public EditorPropertyDescriptor(PropertyDescriptor inner, EditorTypeDescriptor owner)
				: base(inner, null, owner.m_Object, owner.m_Selection, owner.m_Create)
			{
				m_Grid = owner.m_Grid;
			}

			public override void SetValue(object component, object value)
			{
				object oldValue = GetValue(component);
				base.SetValue(component, value);
				m_Grid.Record("Change " + Name, delegate { base.SetValue(component, oldValue); }, delegate { base.SetValue(component, value); });
			}
		}
	}
}

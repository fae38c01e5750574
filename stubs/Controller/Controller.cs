// Stand-in for the controller editor library (QuataTro.UI.Controller): its strings, the global variable window,
// the table definition editor and the property editors of variables.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.DocumentView;
using QuataTro.Host;
using QuataTro.Util;

namespace QuataTro.UI.Controller
{
	public static class ControllerUIResources
	{
		public static string ModifyReference { get { return "Modify Library References"; } }
		public static string RemoveReference { get { return "Remove Library Reference"; } }
		public static string AddReference { get { return "Add Library Reference"; } }
		public static string ExternalLibrariesFilter { get { return "Library files (*.xml;*.dll)|*.xml;*.dll|All files (*.*)|*.*"; } }
		public static string SelectExternalLibrary { get { return "Select External Library"; } }
		public static string RestorePasswordProtection { get { return "Restore password protection? Entered passwords are forgotten and the undo history is cleared."; } }
		public static string StartingValidate { get { return "Starting validation..."; } }
		public static string BlockNotFoundQuestion { get { return "The block type {0} was not found in the referenced libraries. Choose the libraries to reference."; } }
		public static string ExternalLibraryUpgradeChoiceTitle { get { return "Upgrade of library {0}"; } }
		public static string ExternalLibraryUpgradeMessage { get { return "Upgrade the library {0} to version {1}?"; } }
		public static string ExternalLibraryUpgradeChoiceMessage { get { return "Choose the version of the library {0} to use."; } }
		public static string ExternalLibraryUpgradeChoiceMessage2 { get { return "Version {0} of the library {1} is referenced now. Choose the version to use."; } }
		public static string CurrentlyReferencedVersion { get { return "currently referenced"; } }
	}

	/// <summary>
	/// Edits the rows of a table definition; a cell edit that changes its value is one undoable change of the
	/// document, a row typed into the append row (marked *) or deleted with the Delete key marks it modified.
	/// The grid holds its own cells and rows, with each row's table row as its Tag, as Mono's grid loses rows
	/// typed into the new row of a bound list and doesn't tell of the rows it deletes.
	/// </summary>
	public class TableDefEditControl : UserControl
	{
		private DataGridView m_Grid = new DataGridView();
		private IDocument m_Document;
		private BindingList<TableRow> m_Rows;
		private object m_OldValue;

		public TableDefEditControl()
		{
			m_Grid.Dock = DockStyle.Fill;
			m_Grid.AllowUserToAddRows = false;
			m_Grid.AllowUserToDeleteRows = false;
			m_Grid.CellBeginEdit += delegate(object s, DataGridViewCellCancelEventArgs e) { m_OldValue = m_Grid[e.ColumnIndex, e.RowIndex].Value; };
			m_Grid.CellEndEdit += Grid_CellEndEdit;
			m_Grid.KeyDown += delegate(object s, KeyEventArgs e)
			{
				if (e.KeyCode != Keys.Delete || m_Grid.IsCurrentCellInEditMode)
					return;
				foreach (DataGridViewRow row in m_Grid.SelectedRows.Cast<DataGridViewRow>().Where(r => r.Tag != null).ToArray())
				{
					m_Rows.Remove((TableRow)row.Tag);
					m_Grid.Rows.Remove(row);
					Modified(null);
				}
			};
			Controls.Add(m_Grid);
		}

		public DataGridView Grid { get { return m_Grid; } }
		public IDocument Document { set { m_Document = value; } }
		public PropertyGrid PropertyGrid { set { } }

		public void ClearDataSource()
		{
			m_Grid.Rows.Clear();
		}

		public void FillDataGrid(ITableDef target)
		{
			m_Rows = ((TableDef)target).Rows;
			foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(typeof(TableRow)))
				m_Grid.Columns[m_Grid.Columns.Add(property.Name, property.Name)].CellTemplate.ValueType = property.PropertyType;
			foreach (TableRow row in m_Rows)
				m_Grid.Rows[m_Grid.Rows.Add(row.X, row.Y)].Tag = row;
			m_Grid.Rows[m_Grid.Rows.Add()].HeaderCell.Value = "*";
		}

		private void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			DataGridViewRow gridRow = m_Grid.Rows[e.RowIndex];
			PropertyDescriptor property = TypeDescriptor.GetProperties(typeof(TableRow))[e.ColumnIndex];
			object newValue = gridRow.Cells[e.ColumnIndex].Value;
			if (Equals(m_OldValue, newValue))
				return;
			TableRow row = gridRow.Tag as TableRow;
			if (row == null)
			{
				gridRow.Tag = row = new TableRow();
				property.SetValue(row, newValue);
				gridRow.SetValues(row.X, row.Y);
				gridRow.HeaderCell.Value = null;
				m_Grid.Rows[m_Grid.Rows.Add()].HeaderCell.Value = "*";
				m_Rows.Add(row);
				Modified(null);
				return;
			}
			property.SetValue(row, newValue);
			Modified(UndoRecord_PropertyChange.Step(row, property, m_OldValue, newValue));
		}

		private void Modified(IUndoRecordMultiple record)
		{
			DocumentBase doc = m_Document as DocumentBase;
			if (doc == null)
				return;
			doc.CTS.SetModified(record, this);
		}
	}

	public class VariableBrowserDetailView
	{
		public delegate void ShowVariableDetail(object variable);

		public VariableBrowserDetailView(IDocument document, object arg2) {}

		public void DetailViewHandler(object variable)
		{
		}
	}

	/// <summary>
	/// A property editor that asks in a dialog with OK and Cancel.
	/// </summary>
	public abstract class ModalEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>
		/// The object whose property is edited (behind the grid's descriptor).
		/// </summary>
		protected static object Instance(ITypeDescriptorContext context)
		{
			object instance = context != null ? context.Instance : null;
			return instance is EditorTypeDescriptor ? ((EditorTypeDescriptor)instance).Object : instance;
		}

		protected static Form Dialog(string title, Control body)
		{
			Form form = new Form();
			form.Text = title;
			form.StartPosition = FormStartPosition.CenterParent;
			form.ClientSize = new Size(300, 280);
			form.ShowInTaskbar = false;
			body.Dock = DockStyle.Fill;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 34;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			Button ok = new Button();
			ok.Text = GlobalResources.OK;
			ok.DialogResult = DialogResult.OK;
			buttons.Controls.AddRange(new Control[] { cancel, ok });
			form.Controls.Add(body);
			form.Controls.Add(buttons);
			form.AcceptButton = ok;
			form.CancelButton = cancel;
			return form;
		}
	}

	/// <summary>
	/// Picks a variable from the proxy's lists, shown under their names; the answer is the variable's name.
	/// </summary>
	public class VariableBrowserEditor : ModalEditor
	{
		private bool m_AllowMultipleSelect;
		private IBrowse m_Proxy;
		private VariableBrowserDetailView.ShowVariableDetail m_DetailViewHandler;

		public VariableBrowserEditor() {}

		public bool AllowMultipleSelect { set { m_AllowMultipleSelect = value; } }
		public IBrowse Proxy { get { return m_Proxy; } set { m_Proxy = value; } }
		public VariableBrowserDetailView.ShowVariableDetail DetailViewHandler { set { m_DetailViewHandler = value; } }

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			TreeView tree = new TreeView();
			tree.HideSelection = false;
			foreach (DictionaryEntry list in (IEnumerable)m_Proxy)
			{
				TreeNode group = tree.Nodes.Add((string)list.Key);
				foreach (IVariable variable in (IList)list.Value)
				{
					TreeNode node = group.Nodes.Add(variable.Name);
					node.Tag = variable;
					if (variable.Name == value as string)
						tree.SelectedNode = node;
				}
			}
			tree.ExpandAll();
			IVariable picked = tree.SelectedNode != null ? (IVariable)tree.SelectedNode.Tag : null;
			tree.AfterSelect += delegate(object s, TreeViewEventArgs e)
			{
				picked = e.Node.Tag as IVariable;
				if (picked != null && m_DetailViewHandler != null)
					m_DetailViewHandler(picked);
			};
			using (Form form = Dialog("Select Variable", tree))
			{
				tree.DoubleClick += delegate { form.DialogResult = DialogResult.OK; };
				if (form.ShowDialog() == DialogResult.OK && picked != null)
					return picked.Name;
			}
			return value;
		}
	}

	/// <summary>
	/// A variable's value: typed, or one of its enumeration names (giving the name's index), checked against
	/// its data type. An attribute's value is plain text.
	/// </summary>
	public class UIVariableValueEditor : ModalEditor
	{
		public UIVariableValueEditor(IDocument document) {}

		private static bool Valid(string dataType, string text)
		{
			double number;
			if (dataType == "BOOL")
				return Array.IndexOf(new[] { "TRUE", "FALSE", "1", "0" }, text.ToUpperInvariant()) >= 0;
			if (dataType == "REAL" || dataType == "LREAL")
				return Double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
			return !dataType.Contains("INT") || Double.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			ModelNode instance = (ModelNode)Instance(context);
			Variable variable = instance as Variable;
			string[] names = variable != null && variable.EnumerationValues.Length > 0 ? variable.EnumerationValues.Split(';') : new string[0];
			ComboBox box = new ComboBox();
			box.DropDownStyle = ComboBoxStyle.Simple;
			box.Items.AddRange(names);
			box.Text = value as string;
			using (Form form = Dialog("Value of " + instance.Name + (variable != null ? " (" + variable.DataType + ")" : ""), box))
			{
				form.FormClosing += delegate(object s, FormClosingEventArgs e)
				{
					if (form.DialogResult == DialogResult.OK && variable != null && Array.IndexOf(names, box.Text) < 0 && !Valid(variable.DataType, box.Text))
					{
						MessageBox.Show(form, "'" + box.Text + "' is no " + variable.DataType + " value.", form.Text);
						e.Cancel = true;
					}
				};
				if (form.ShowDialog() != DialogResult.OK)
					return value;
				int index = Array.IndexOf(names, box.Text);
				return index >= 0 ? index.ToString() : box.Text;
			}
		}
	}

	/// <summary>
	/// The enumeration names of a variable, one a line, kept as a ';' separated list.
	/// </summary>
	public class UIEnumerationEditor : ModalEditor
	{
		public UIEnumerationEditor(IDocument document) {}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			TextBox box = new TextBox();
			box.Multiline = true;
			box.AcceptsReturn = true;
			box.Lines = ((string)value ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			using (Form form = Dialog("Enumeration Values", box))
				if (form.ShowDialog() != DialogResult.OK)
					return value;
			return String.Join(";", box.Lines.Where(line => line.Trim().Length > 0).Select(line => line.Trim()));
		}
	}
}

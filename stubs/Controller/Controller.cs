// Stand-in for the controller editor library (QuataTro.UI.Controller): its strings, the global variable window,
// the table definition editor and the property editors of variables.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.DocumentView;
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

	public class TableDefEditControl : UserControl
	{
		private DataGridView m_Grid = new DataGridView();
		private IDocument m_Document;

		public TableDefEditControl()
		{
			m_Grid.Dock = DockStyle.Fill;
			Controls.Add(m_Grid);
		}

		public DataGridView Grid { get { return m_Grid; } }
		public IDocument Document { set { m_Document = value; } }
		public PropertyGrid PropertyGrid { set { } }

		public void ClearDataSource()
		{
			m_Grid.DataSource = null;
		}

		public void FillDataGrid(ITableDef target)
		{
			QuataTro.Host.TableDef table = target as QuataTro.Host.TableDef;
			if (table != null)
				m_Grid.DataSource = table.Rows;
		}
	}

	public class VariableBrowserDetailView
	{
		public delegate void ShowVariableDetail(object variable);

		private IDocument m_Document;

		public VariableBrowserDetailView(IDocument document, object arg2)
		{
			m_Document = document;
		}

		public void DetailViewHandler(object variable)
		{
		}
	}

	public class VariableBrowserEditor : UITypeEditor
	{
		private bool m_AllowMultipleSelect;
		private IBrowse m_Proxy;
		private VariableBrowserDetailView.ShowVariableDetail m_DetailViewHandler;

		public VariableBrowserEditor() {}

		public bool AllowMultipleSelect { set { m_AllowMultipleSelect = value; } }
		public IBrowse Proxy { get { return m_Proxy; } set { m_Proxy = value; } }
		public VariableBrowserDetailView.ShowVariableDetail DetailViewHandler { set { m_DetailViewHandler = value; } }
	}

	public class UIVariableValueEditor : UITypeEditor
	{
		private IDocument m_Document;

		public UIVariableValueEditor(IDocument document)
		{
			m_Document = document;
		}
	}

	public class UIEnumerationEditor : UITypeEditor
	{
		private IDocument m_Document;

		public UIEnumerationEditor(IDocument document)
		{
			m_Document = document;
		}
	}
}

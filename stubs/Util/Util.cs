// Stand-in for the framework's utility library (QuataTro.Util): error log, resources, install tree,
// wait cursors, small layout controls and the undo records.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using QuataTro.Automation;

namespace QuataTro.Util
{
	public enum ErrorType { Comment, Information, Warning }

	public interface IErrorContext
	{
		void ReportError(Locator location, ErrorType type, string message);
	}

	public class ErrorEntry
	{
		public Locator Location;
		public ErrorType Type;
		public string Message;

		public override string ToString()
		{
			return Type + ": " + (Location != null ? Location + ": " : "") + Message;
		}
	}

	/// <summary>
	/// The log of one operation: every report is kept in order and announced through Reported.
	/// </summary>
	public class ErrorContext : IErrorContext
	{
		private List<ErrorEntry> m_Entries = new List<ErrorEntry>();

		public event EventHandler Reported;

		public ErrorContext() {}

		public List<ErrorEntry> Entries
		{
			get { return m_Entries; }
		}

		public void ReportError(Locator location, ErrorType type, string message)
		{
			ErrorEntry entry = new ErrorEntry();
			entry.Location = location;
			entry.Type = type;
			entry.Message = message;
			m_Entries.Add(entry);
			if (Reported != null)
				Reported(this, EventArgs.Empty);
		}
	}

	public delegate void FileSystemEventHandlerEx(object sender, FileSystemEventArgs e, DateTime prevModTime);
	public delegate object PropertyEditorCreateHandler(object[] dataObjects, string propertyName);
	public delegate void PropertyEditorValueChangedHandler(object proxy, object obj, string propName, object newValue);

	/// <summary>
	/// A property of an object that a PropertyGrid shows through a wrapper: the value is the object's, the editor
	/// the one the editor callback gives for the selection, else the default.
	/// </summary>
	public class ObjectPropertyDescriptor : PropertyDescriptor
	{
		private PropertyDescriptor m_Inner;
		private object m_Object;
		private object[] m_Selection;
		private PropertyEditorCreateHandler m_Create;

		public ObjectPropertyDescriptor(PropertyDescriptor inner, Attribute[] attributes, object obj, object[] selection,
			PropertyEditorCreateHandler create) : base(inner, attributes ?? new Attribute[0])
		{
			m_Inner = inner;
			m_Object = obj;
			m_Selection = selection;
			m_Create = create;
		}

		public object Object { get { return m_Object; } }

		public override object GetEditor(Type editorBaseType)
		{
			object editor = m_Create != null && editorBaseType == typeof(UITypeEditor) ? m_Create(m_Selection, Name) as UITypeEditor : null;
			return editor ?? m_Inner.GetEditor(editorBaseType);
		}

		public override Type ComponentType { get { return m_Inner.ComponentType; } }
		public override bool IsReadOnly { get { return m_Inner.IsReadOnly; } }
		public override Type PropertyType { get { return m_Inner.PropertyType; } }
		public override bool CanResetValue(object component) { return false; }
		public override object GetValue(object component) { return m_Inner.GetValue(m_Object); }
		public override void ResetValue(object component) {}
		public override void SetValue(object component, object value) { m_Inner.SetValue(m_Object, value); }
		public override bool ShouldSerializeValue(object component) { return false; }
	}

	public static class GlobalResources
	{
		public static string Library { get { return "Library"; } }
		public static string Error { get { return "Error"; } }
		public static string Name { get { return "Name"; } }
		public static string Description { get { return "Description"; } }
		public static string ConfigModifiedOnDisk { get { return "The configuration {0} was modified on disk by another program."; } }
		public static string OK { get { return "OK"; } }
		public static string Saving { get { return "Saving..."; } }
	}

	public static class ExceptionMessageBox
	{
		public static void Show(Exception ex)
		{
			Show(null, ex, Application.ProductName);
		}

		public static void Show(Exception ex, string caption)
		{
			Show(null, ex, caption);
		}

		public static void Show(IWin32Window owner, Exception ex)
		{
			Show(owner, ex, Application.ProductName);
		}

		public static void Show(IWin32Window owner, Exception ex, string caption)
		{
			string text = ex.Message;
			for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
				text += Environment.NewLine + inner.Message;
			using (new WaitForm(WaitForm.Command.Hide))
				MessageBox.Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	public static class GeTrace
	{
		public static void WriteLine(string message)
		{
			System.Diagnostics.Trace.WriteLine(message);
		}
	}

	public static class ToolboxGlobal
	{
		private static ToolboxGlobalValues s_Values = new ToolboxGlobalValues();

		public static ToolboxGlobalValues Values
		{
			get { return s_Values; }
		}
	}

	/// <summary>
	/// Values shared between the editors and the host while one operation runs.
	/// </summary>
	public class ToolboxGlobalValues
	{
		private Hashtable m_Values = new Hashtable();

		public void SetValue(string key, object value)
		{
			m_Values[key] = value;
		}

		public object GetValue(string key)
		{
			return m_Values[key];
		}

		public void Remove(string key)
		{
			m_Values.Remove(key);
		}
	}

	/// <summary>
	/// The installed products: one folder per product under the root (the setting QUATATRO_INSTALL_ROOT,
	/// else sample/install beside the program), one folder per version below it.
	/// </summary>
	public static class InstallInfo
	{
		public delegate bool VersionIsSupportedCallbackDelegate(string version);

		public static string RootInstallDirectory
		{
			get
			{
				string root = Environment.GetEnvironmentVariable("QUATATRO_INSTALL_ROOT");
				if (String.IsNullOrEmpty(root))
					root = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample"), "install");
				return Path.GetFullPath(root);
			}
		}

		public static string MarkVIDirectory { get { return Path.Combine(RootInstallDirectory, "MarkVI"); } }
		public static string MarkVIeDirectory { get { return Path.Combine(RootInstallDirectory, "MarkVIe"); } }
		public static string MarkVIeSDirectory { get { return Path.Combine(RootInstallDirectory, "MarkVIeS"); } }
		public static string WindPitchDirectory { get { return Path.Combine(RootInstallDirectory, "WindPitch"); } }
		public static string WindPitch2_5Directory { get { return Path.Combine(RootInstallDirectory, "WindPitch2_5"); } }
		public static string EX2100STDirectory { get { return Path.Combine(RootInstallDirectory, "EX2100ST"); } }
		public static string EX2100eDirectory { get { return Path.Combine(RootInstallDirectory, "EX2100e"); } }
		public static string MarkStatDirectory { get { return Path.Combine(RootInstallDirectory, "MarkStat"); } }
		public static string LS2100eDirectory { get { return Path.Combine(RootInstallDirectory, "LS2100e"); } }

		/// <summary>
		/// The install key of a library kind: a physical library's application where it has one, else the kind.
		/// </summary>
		internal static string ProductKey(ComponentType kind, string application)
		{
			return kind == ComponentType.ctPhysical && !String.IsNullOrEmpty(application) ? application : kind.ToString();
		}

		/// <summary>
		/// The product folder of an install key: an application name or a library kind.
		/// </summary>
		public static string ProductDirectory(string key)
		{
			switch (key)
			{
				case "WindPitch": return WindPitchDirectory;
				case "WindPitch2_5": case "Mark3": return WindPitch2_5Directory;
				case "MarkVIe": case "ctPhysical": return MarkVIeDirectory;
				case "ctTiming": return MarkVIDirectory;
				case "ctTiming_MarkVIeS": return MarkVIeSDirectory;
				case "ctProduct": return EX2100eDirectory;
				case "ctProduct_2100ST": return EX2100STDirectory;
				case "ctProduct_MarkSTAT": return MarkStatDirectory;
				case "ctProduct_LS2100e": return LS2100eDirectory;
			}
			return null;
		}

		public static string[] Versions(string key)
		{
			return Versions(key, "", null);
		}

		public static string[] Versions(string key, string subKey, VersionIsSupportedCallbackDelegate filter)
		{
			string dir = ProductDirectory(key);
			if (dir != null && !String.IsNullOrEmpty(subKey))
				dir = Path.Combine(dir, subKey);
			List<string> versions = FolderNames(dir);
			if (filter != null)
				versions.RemoveAll(delegate(string version) { return !filter(version); });
			return versions.ToArray();
		}

		/// <summary>
		/// The names of a folder's subfolders, versions in the order of their numbers and other names in
		/// ordinal order; none when the folder is missing.
		/// </summary>
		internal static List<string> FolderNames(string dir)
		{
			List<string> names = new List<string>();
			if (dir != null && Directory.Exists(dir))
				foreach (string sub in Directory.GetDirectories(dir))
					names.Add(Path.GetFileName(sub));
			names.Sort(delegate(string a, string b)
			{
				Version va, vb;
				return Version.TryParse(a, out va) && Version.TryParse(b, out vb) ? va.CompareTo(vb) : String.CompareOrdinal(a, b);
			});
			return names;
		}
	}

	public static class DeviceUtil
	{
		/// <summary>
		/// A MarkVIe version is supported when its folder holds a product definition.
		/// </summary>
		public static bool MarkVIeVersionIsSupportedFilter(string version)
		{
			return File.Exists(Path.Combine(Path.Combine(InstallInfo.MarkVIeDirectory, version), "Product.xml"));
		}

		/// <summary>
		/// The MarkVIe versions whose product definition names the application.
		/// </summary>
		public static string[] GetVersionsContainingApplicationType(string application)
		{
			List<string> versions = new List<string>();
			foreach (string version in InstallInfo.Versions("MarkVIe"))
			{
				string file = Path.Combine(Path.Combine(InstallInfo.MarkVIeDirectory, version), "Product.xml");
				if (File.Exists(file) && File.ReadAllText(file).Contains("\"" + application + "\""))
					versions.Add(version);
			}
			return versions.ToArray();
		}
	}

	public class WaitCursor : IDisposable
	{
		private Form m_Form;
		private Cursor m_Previous;

		public WaitCursor(Form form)
		{
			m_Form = form;
			if (m_Form != null)
			{
				m_Previous = m_Form.Cursor;
				m_Form.Cursor = Cursors.WaitCursor;
			}
		}

		public void Dispose()
		{
			if (m_Form != null && !m_Form.IsDisposed)
				m_Form.Cursor = m_Previous;
		}
	}

	/// <summary>
	/// A small "please wait" window; Hide and Suspend hide an open one while a message box shows.
	/// </summary>
	public class WaitForm : Form
	{
		public enum Command { Hide, Suspend }

		private static WaitForm s_Current;
		private WaitForm m_Hidden;
		private bool m_HiddenWasVisible;
		private Timer m_Timer;

		/// <summary>
		/// Hides the open wait window (or keeps it from showing) until this one is disposed.
		/// </summary>
		public WaitForm(Command command)
		{
			m_Hidden = s_Current;
			if (m_Hidden != null)
			{
				m_Hidden.m_Timer.Stop();
				m_HiddenWasVisible = m_Hidden.Visible;
				m_Hidden.Hide();
			}
		}

		public WaitForm(Form owner, string message) : this(owner, message, 0) {}

		public WaitForm(Form owner, string message, int delayMs)
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(260, 50);
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.Text = message;
			Controls.Add(label);
			Owner = owner;
			s_Current = this;
			m_Timer = new Timer();
			m_Timer.Interval = Math.Max(delayMs, 1);
			m_Timer.Tick += delegate { m_Timer.Stop(); if (!IsDisposed) { Show(); Update(); } };
			m_Timer.Start();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_Timer != null)
					m_Timer.Dispose();
				if (s_Current == this)
					s_Current = null;
				if (m_Hidden != null && !m_Hidden.IsDisposed)
				{
					if (m_HiddenWasVisible)
						m_Hidden.Show();
					else
						m_Hidden.m_Timer.Start();
				}
			}
			base.Dispose(disposing);
		}
	}

	public class SplitterEx : Splitter
	{
		public Color AccentColor { set { } }
		public Color FillColor { set { BackColor = value; } }
		public Color ShadeColor { set { } }
	}

	public class FloatingControlContainer : UserControl
	{
		public bool TrackParentTab { set { } }
		public bool VerticalLayout { set { } }
	}

	public interface IBrowse
	{
		bool NavigateWithoutRoot { set; }
	}

	public enum ChangeEffectLevel { Instance }

	/// <summary>
	/// One step that the document's change service can take back and do again.
	/// </summary>
	public interface IUndoRecord
	{
		string Name { get; }
		void Undo();
		void Redo();
	}

	public interface IUndoRecordMultiple : IUndoRecord
	{
		IList UndoRecords { get; }
	}

	public class UndoRecord_Multiple : IUndoRecordMultiple
	{
		private string m_Name;
		private ArrayList m_Records = new ArrayList();

		public UndoRecord_Multiple(string name)
		{
			m_Name = name;
		}

		public string Name { get { return m_Name; } }
		public IList UndoRecords { get { return m_Records; } }

		public void Undo()
		{
			for (int i = m_Records.Count - 1; i >= 0; i--)
				((IUndoRecord)m_Records[i]).Undo();
		}

		public void Redo()
		{
			foreach (IUndoRecord record in m_Records)
				record.Redo();
		}
	}

	/// <summary>
	/// An item that was removed from a list at an index: undo puts it back there.
	/// </summary>
	public class UndoRecord_ListRemove : IUndoRecord
	{
		private string m_Name;
		private object m_Item;
		private IList m_List;
		private int m_Index;

		public UndoRecord_ListRemove(string name, object item, IList list, int index, ChangeEffectLevel level, object a5, object a6)
		{
			m_Name = name;
			m_Item = item;
			m_List = list;
			m_Index = index;
		}

		public string Name { get { return m_Name; } }

		public void Undo()
		{
			m_List.Insert(Math.Max(0, Math.Min(m_Index, m_List.Count)), m_Item);
		}

		public void Redo()
		{
			m_List.Remove(m_Item);
		}
	}

	/// <summary>
	/// An item that was added to a list: undo removes it, redo adds it again.
	/// </summary>
	public class UndoRecord_ListAdd : IUndoRecord
	{
		private string m_Name;
		private object m_Item;
		private IList m_List;

		public UndoRecord_ListAdd(string name, object item, IList list, object a3, object a4, ChangeEffectLevel level)
		{
			m_Name = name;
			m_Item = item;
			m_List = list;
		}

		public string Name { get { return m_Name; } }

		public void Undo()
		{
			m_List.Remove(m_Item);
		}

		public void Redo()
		{
			m_List.Add(m_Item);
		}
	}

	/// <summary>
	/// A property of an object that was set: undo gives it its old value back, redo the new one.
	/// </summary>
	public class UndoRecord_PropertyChange : IUndoRecord
	{
		private object m_Target;
		private PropertyDescriptor m_Property;
		private object m_OldValue;
		private object m_NewValue;

		public UndoRecord_PropertyChange(object target, PropertyDescriptor property, object oldValue, object newValue)
		{
			m_Target = target;
			m_Property = property;
			m_OldValue = oldValue;
			m_NewValue = newValue;
		}

		/// <summary>
		/// The change as one step of the document's undo list.
		/// </summary>
		public static UndoRecord_Multiple Step(object target, PropertyDescriptor property, object oldValue, object newValue)
		{
			UndoRecord_Multiple record = new UndoRecord_Multiple("Change " + property.Name);
			record.UndoRecords.Add(new UndoRecord_PropertyChange(target, property, oldValue, newValue));
			return record;
		}

		public string Name { get { return "Change " + m_Property.Name; } }

		public void Undo()
		{
			m_Property.SetValue(m_Target, m_OldValue);
		}

		public void Redo()
		{
			m_Property.SetValue(m_Target, m_NewValue);
		}
	}
}

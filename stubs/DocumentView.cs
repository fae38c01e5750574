// Stand-in for the framework's document/view library (QuataTro.DocumentView): documents, their views, the
// change tracking service with undo and redo, the workspace interface and the command router.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using QuataTro.Util;

namespace QuataTro.DocumentView
{
	public interface IView
	{
		void Close();
		IDocument Document { set; }
		void OnUpdate(object sender, object hint, Enum flags);
	}

	public interface IDocument
	{
		void UpdateAllViews(object sender, object hint, Enum flags);
	}

	[Flags]
	public enum UpdateFlag
	{
		ViewObjectModelChanged = 1, ChildGridRefreshCompletely = 2, ObjectModified = 4, ChildGridStatusUpdate = 8,
		ErrorLogUpdate = 16, FrameWindowTextUpdate = 32, UndoExecuted = 64, RedoExecuted = 128, ObjectAdded = 256,
		ObjectDeleted = 512, ObjectReplaced = 1024
	}

	public class DocumentBase : IDocument
	{
		private ArrayList m_Views = new ArrayList();
		private ChangeTrackingService m_CTS;

		public DocumentBase()
		{
			m_CTS = new ChangeTrackingService(this);
		}

		public IList Views
		{
			get { return m_Views; }
		}

		public ChangeTrackingService CTS
		{
			get { return m_CTS; }
		}

		public void AddView(IView view)
		{
			if (!m_Views.Contains(view))
				m_Views.Add(view);
			view.Document = this;
		}

		/// <summary>
		/// Tells every view but the sender about a change.
		/// </summary>
		public void UpdateAllViews(object sender, object hint, Enum flags)
		{
			foreach (IView view in new ArrayList(m_Views))
			{
				if (view != sender)
					view.OnUpdate(sender, hint, flags);
			}
		}

		public virtual bool Save()
		{
			m_CTS.ClearModified();
			return true;
		}
	}

	/// <summary>
	/// Keeps the document's modified mark and its undo and redo stacks (newest record first).
	/// </summary>
	public class ChangeTrackingService
	{
		private DocumentBase m_Document;
		private List<IUndoRecord> m_UndoRecords = new List<IUndoRecord>();
		private List<IUndoRecord> m_RedoRecords = new List<IUndoRecord>();
		private bool m_Dirty;

		public ChangeTrackingService(DocumentBase document)
		{
			m_Document = document;
		}

		public List<IUndoRecord> UndoRecords
		{
			get { return m_UndoRecords; }
		}

		public List<IUndoRecord> RedoRecords
		{
			get { return m_RedoRecords; }
		}

		public void ClearModified()
		{
			m_Dirty = false;
		}

		public void SetModified(IUndoRecordMultiple record)
		{
			SetModified(record, null);
		}

		/// <summary>
		/// Marks the document modified, with the record on the undo stack where there is one; the views are told
		/// with source, the view making the change, as the sender.
		/// </summary>
		public void SetModified(IUndoRecordMultiple record, object source)
		{
			m_Dirty = true;
			if (record == null)
			{
				m_Document.UpdateAllViews(source, null, UpdateFlag.FrameWindowTextUpdate);
				return;
			}
			m_UndoRecords.Insert(0, record);
			m_RedoRecords.Clear();
			m_Document.UpdateAllViews(source, record, UpdateFlag.ObjectModified | UpdateFlag.FrameWindowTextUpdate);
		}

		public void SetModifiedNoUndo()
		{
			SetModifiedNoUndo(true);
		}

		/// <summary>
		/// Marks the document modified without an undo record; updateViews tells the views about it.
		/// </summary>
		public void SetModifiedNoUndo(bool updateViews)
		{
			if (updateViews)
				SetModified(null, null);
			else
				m_Dirty = true;
		}

		public bool IsDirty()
		{
			return m_Dirty;
		}

		public bool CanUndo()
		{
			return m_UndoRecords.Count > 0;
		}

		public bool CanRedo()
		{
			return m_RedoRecords.Count > 0;
		}

		public void Undo()
		{
			if (!CanUndo())
				return;
			IUndoRecord record = m_UndoRecords[0];
			m_UndoRecords.RemoveAt(0);
			record.Undo();
			m_RedoRecords.Insert(0, record);
			m_Dirty = true;
			m_Document.UpdateAllViews(null, record, UpdateFlag.UndoExecuted | UpdateFlag.FrameWindowTextUpdate);
		}

		public void Redo()
		{
			if (!CanRedo())
				return;
			IUndoRecord record = m_RedoRecords[0];
			m_RedoRecords.RemoveAt(0);
			record.Redo();
			m_UndoRecords.Insert(0, record);
			m_Dirty = true;
			m_Document.UpdateAllViews(null, record, UpdateFlag.RedoExecuted | UpdateFlag.FrameWindowTextUpdate);
		}

		public void ClearUndoHistory()
		{
			m_UndoRecords.Clear();
		}

		public void ClearRedoHistory()
		{
			m_RedoRecords.Clear();
		}
	}

	public interface IWorkspace
	{
		QuataTro.Automation.ISystem Sys { get; }
		IEnumerable Components { get; }
		IView FindView(QuataTro.UI.Sys.ComponentProxy component);
	}

	public interface ICommandTarget {}

	public class UICommand
	{
		public delegate void ExecuteHandler(UICommand cmd);
		public delegate void UpdateHandler(UICommand cmd);

		private string m_Tag;
		private bool m_Enabled = true;
		private bool m_Visible = true;

		public UICommand(string tag)
		{
			m_Tag = tag;
		}

		public string Tag { get { return m_Tag; } }

		public bool Enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public bool Visible
		{
			get { return m_Visible; }
			set { m_Visible = value; }
		}
	}

	/// <summary>
	/// Runs the handler of a menu item's or toolbar button's command tag, and on every idle pass sets the
	/// items' enabled and visible states from the tag's update handler; a tag without a handler is disabled.
	/// </summary>
	public class CommandRouter : Component
	{
		public delegate void ExecuteHandler(UICommand cmd);

		private class Handlers
		{
			public UICommand.ExecuteHandler Execute;
			public UICommand.UpdateHandler Update;
		}

		private Hashtable m_Tags = new Hashtable();
		private Hashtable m_Handlers = new Hashtable();
		private ICommandTarget m_Host;

		public event ExecuteHandler OnExecuted;

		public CommandRouter() {}

		public ICommandTarget Host
		{
			set
			{
				if (m_Host == null && value != null)
					Application.Idle += Application_Idle;
				m_Host = value;
			}
		}

		public bool UpdateInvisibleItems { set { } }

		public void SetCmdTag(object item, string tag)
		{
			bool known = m_Tags.ContainsKey(item);
			m_Tags[item] = tag;
			if (known)
				return;
			if (item is MenuItem)
				((MenuItem)item).Click += delegate { Execute(m_Tags[item] as string); };
			else if (item is ToolBar)
			{
				((ToolBar)item).ButtonClick += delegate(object sender, ToolBarButtonClickEventArgs e) { Execute(m_Tags[e.Button] as string); };
				if (Type.GetType("Mono.Runtime") != null)
					((ToolBar)item).MouseDown += ToolBar_MouseDown;
			}
		}

		/// <summary>
		/// Mono's ToolBar raises ButtonDropDown only for a button with a DropDownMenu; Windows raises it for
		/// a press on the arrow (13 pixels wide) of any drop-down button.
		/// </summary>
		private void ToolBar_MouseDown(object sender, MouseEventArgs e)
		{
			ToolBar bar = (ToolBar)sender;
			foreach (ToolBarButton button in bar.Buttons)
			{
				Rectangle rect = button.Rectangle;
				if (bar.DropDownArrows && button.Style == ToolBarButtonStyle.DropDownButton && button.DropDownMenu == null &&
					button.Enabled && rect.Contains(e.Location) && e.X >= rect.Right - 13)
					typeof(ToolBar).GetMethod("OnButtonDropDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar, new object[] { new ToolBarButtonClickEventArgs(button) });
			}
		}

		public void AddHandler(string tag, UICommand.ExecuteHandler execute)
		{
			AddHandler(tag, execute, null);
		}

		public void AddHandler(string tag, UICommand.ExecuteHandler execute, UICommand.UpdateHandler update)
		{
			Handlers handlers = new Handlers();
			handlers.Execute = execute;
			handlers.Update = update;
			m_Handlers[tag] = handlers;
		}

		/// <summary>
		/// Runs the command when its update handler leaves it enabled.
		/// </summary>
		public bool Execute(string tag)
		{
			UICommand cmd = QueryState(tag);
			if (cmd == null || !cmd.Enabled)
				return false;
			((Handlers)m_Handlers[tag]).Execute(cmd);
			if (OnExecuted != null)
				OnExecuted(cmd);
			return true;
		}

		/// <summary>
		/// The state that the tag's update handler gives, or null when the tag has no handler.
		/// </summary>
		public UICommand QueryState(string tag)
		{
			Handlers handlers = String.IsNullOrEmpty(tag) ? null : m_Handlers[tag] as Handlers;
			if (handlers == null)
				return null;
			UICommand cmd = new UICommand(tag);
			if (handlers.Update != null)
				handlers.Update(cmd);
			return cmd;
		}

		public void UpdateItems()
		{
			foreach (DictionaryEntry entry in new Hashtable(m_Tags))
			{
				string tag = entry.Value as string;
				if (String.IsNullOrEmpty(tag))
					continue;
				UICommand cmd = QueryState(tag);
				bool enabled = cmd != null && cmd.Enabled;
				bool visible = cmd == null || cmd.Visible;
				if (entry.Key is MenuItem)
				{
					((MenuItem)entry.Key).Enabled = enabled;
					((MenuItem)entry.Key).Visible = visible;
				}
				else if (entry.Key is ToolBarButton)
				{
					ToolBarButton button = (ToolBarButton)entry.Key;
					if (button.Enabled != enabled)
						button.Enabled = enabled;
					if (button.Visible != visible)
						button.Visible = visible;
				}
			}
		}

		private void Application_Idle(object sender, EventArgs e)
		{
			Form form = m_Host as Form;
			if (form != null && !form.IsDisposed)
				UpdateItems();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Application.Idle -= Application_Idle;
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// Drop-down list of the undo (or redo) records, newest first; picking one undoes (redoes) down to it.
	/// </summary>
	public class UndoRedoList : UserControl
	{
		private ChangeTrackingService m_CTS;
		private bool m_RedoList;
		private ListBox m_List = new ListBox();

		public UndoRedoList(Form owner, ChangeTrackingService cts, bool redoList, IDocument document)
		{
			m_CTS = cts;
			m_RedoList = redoList;
			m_List.Dock = DockStyle.Fill;
			m_List.IntegralHeight = false;
			foreach (IUndoRecord record in redoList ? cts.RedoRecords : cts.UndoRecords)
				m_List.Items.Add(record.Name);
			m_List.Click += delegate { Pick(m_List.SelectedIndex); };
			m_List.LostFocus += delegate { Hide(); };
			Controls.Add(m_List);
			Size = new Size(180, 120);
			BorderStyle = BorderStyle.FixedSingle;
		}

		public ListBox List
		{
			get { return m_List; }
		}

		/// <summary>
		/// Undoes (or redoes) the records down to and including the one at index.
		/// </summary>
		public void Pick(int index)
		{
			for (int i = 0; i <= index; i++)
			{
				if (m_RedoList)
					m_CTS.Redo();
				else
					m_CTS.Undo();
			}
			Hide();
		}
	}
}

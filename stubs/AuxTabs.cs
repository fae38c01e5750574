// Stand-in for the host program's auxiliary tabs (QuataTro.UI.Sys.AuxTabs): Log, History, Find Results and
// Where Used below an editor.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.DocumentView;
using QuataTro.InternalInterfaces;
using QuataTro.Util;

namespace QuataTro.UI.Sys
{
	public class HistoryItem : IHistoryItem
	{
		private Locator m_Location;

		public HistoryItem(Locator location)
		{
			m_Location = location;
		}

		public Locator Location { get { return m_Location; } }

		public override string ToString()
		{
			return m_Location.ToString();
		}
	}

	public class AuxTabs : UserControl, IView, ISearchWindow
	{
		private TabControl m_Tabs = new TabControl();
		private TabPage m_LogPage = new TabPage("Log");
		private TabPage m_HistoryPage = new TabPage("History");
		private TabPage m_FindPage = new TabPage("Find Results");
		private TabPage m_WhereUsedPage = new TabPage("Where Used");
		private ListBox m_LogList = new ListBox();
		private ListBox m_HistoryList = new ListBox();
		private ListBox m_FindList = new ListBox();
		private IErrorContext m_ErrorContext;
		private int m_LogShown;
		private IComponentFrameWnd m_ComponentFrame;
		private WhereUsedViewer m_WhereUsedViewer;
		private ISystemComponent m_Component;
		private List<IHistoryItem> m_History = new List<IHistoryItem>();
		private int m_HistoryPosition;
		private bool m_HistoryGotoInProgress;

		public AuxTabs()
		{
			m_Tabs.Dock = DockStyle.Fill;
			AddList(m_LogPage, m_LogList);
			AddList(m_HistoryPage, m_HistoryList);
			AddList(m_FindPage, m_FindList);
			m_FindList.DisplayMember = "Location";
			m_Tabs.TabPages.AddRange(new TabPage[] { m_LogPage, m_HistoryPage, m_FindPage, m_WhereUsedPage });
			Controls.Add(m_Tabs);
			m_LogList.DoubleClick += delegate
			{
				ErrorEntry entry = m_LogList.SelectedItem as ErrorEntry;
				if (entry != null)
					Navigate(entry.Location);
			};
			m_FindList.DoubleClick += delegate
			{
				ILocatable item = m_FindList.SelectedItem as ILocatable;
				if (item != null)
					Navigate(item.Location);
			};
			m_HistoryList.DoubleClick += delegate
			{
				if (m_HistoryList.SelectedIndex >= 0)
					HistoryPosition = m_HistoryList.SelectedIndex;
			};
		}

		private static void AddList(TabPage page, ListBox list)
		{
			list.Dock = DockStyle.Fill;
			list.IntegralHeight = false;
			page.Controls.Add(list);
		}

		public TabControl Tabs { get { return m_Tabs; } }
		public ListBox LogList { get { return m_LogList; } }
		public ListBox HistoryList { get { return m_HistoryList; } }
		public ListBox FindList { get { return m_FindList; } }

		private bool Navigate(Locator location)
		{
			ComponentFrameWnd frame = m_ComponentFrame as ComponentFrameWnd;
			return frame != null && location != null && frame.NavigateTo(location);
		}

		public string Caption { set { } }
		public bool EqualSize { set { } }
		public object Host { set { } }
		public Size IdealSize { set { } }
		public int Index { set { } }
		public bool InfoWindowVisible { set { } }
		public bool Resizable { set { } }
		public bool StatusWindowVisible { set { } }
		public bool FindResultsTabVisible { set { } }
		public bool HistoryTabVisible { set { } }
		public bool WhereUsedTabVisible { set { } }
		public string Info { set { } }
		public string Url { set { } }
		public void NavigateToUrl(string url, string alternateText) {}

		public ISystemComponent Component
		{
			set
			{
				m_Component = value;
				if (m_WhereUsedViewer != null)
					m_WhereUsedViewer.SysComponent = value;
			}
		}

		public IComponentFrameWnd ComponentFrame
		{
			set { m_ComponentFrame = value; }
		}

		public IDocument Document { set { } }

		public void OnUpdate(object sender, object hint, Enum flags)
		{
			if (flags is UpdateFlag && (((UpdateFlag)flags) & UpdateFlag.ErrorLogUpdate) != 0)
				ShowNewLogEntries();
		}

		void IView.Close() {}

		public IErrorContext ErrorContext
		{
			set
			{
				ErrorContext old = m_ErrorContext as ErrorContext;
				if (old != null)
					old.Reported -= ErrorContext_Reported;
				m_ErrorContext = value;
				m_LogList.Items.Clear();
				m_LogShown = 0;
				ErrorContext context = value as ErrorContext;
				if (context != null)
					context.Reported += ErrorContext_Reported;
				ShowNewLogEntries();
			}
		}

		private void ErrorContext_Reported(object sender, EventArgs e)
		{
			ShowNewLogEntries();
		}

		private void ShowNewLogEntries()
		{
			ErrorContext context = m_ErrorContext as ErrorContext;
			if (context == null)
				return;
			for (; m_LogShown < context.Entries.Count; m_LogShown++)
				m_LogList.Items.Add(context.Entries[m_LogShown]);
		}

		public void ActivateLogTab(bool clear)
		{
			m_Tabs.SelectedTab = m_LogPage;
			if (clear)
				m_LogList.Items.Clear();
		}

		/// <summary>
		/// Shows the Find Results tab, emptied for the search that is starting.
		/// </summary>
		public void ActivateSearchResultsTab()
		{
			m_Tabs.SelectedTab = m_FindPage;
			m_FindList.Items.Clear();
		}

		public ISearchWindow SearchResults
		{
			get { return this; }
		}

		void ISearchWindow.ActivateSearchTab()
		{
			ActivateSearchResultsTab();
		}

		public void SeachFoundNewItem(object sender, SearchResultsEventArgs srea)
		{
			m_FindList.Items.Add(srea.Item);
		}

		public WhereUsedViewer WhereUsedViewer
		{
			set
			{
				m_WhereUsedViewer = value;
				m_WhereUsedPage.Controls.Clear();
				value.Dock = DockStyle.Fill;
				value.SysComponent = m_Component;
				m_WhereUsedPage.Controls.Add(value);
			}
		}

		public IVariable WhereUsedVariable
		{
			get { return m_WhereUsedViewer != null ? m_WhereUsedViewer.WhereUsedVariable : null; }
			set
			{
				if (m_WhereUsedViewer != null)
					m_WhereUsedViewer.WhereUsedVariable = value;
			}
		}

		public void AddHistoryLocation(IVectorableUI locator)
		{
			AddHistoryLocation(locator, true);
		}

		/// <summary>
		/// Adds the location shown as the newest entry (prepended: the entries newer than the current
		/// position are dropped, and the current one is not repeated) or as the oldest.
		/// </summary>
		public void AddHistoryLocation(IVectorableUI locator, bool bPrepend)
		{
			ILocatable current = locator.CurrentLocation;
			if (current == null)
				return;
			HistoryItem item = new HistoryItem(current.Location);
			if (!bPrepend)
				m_History.Add(item);
			else if (m_HistoryPosition >= m_History.Count || !((HistoryItem)m_History[m_HistoryPosition]).Location.Equals(item.Location))
			{
				m_History.RemoveRange(0, Math.Min(m_HistoryPosition, m_History.Count));
				m_History.Insert(0, item);
				m_HistoryPosition = 0;
			}
			m_HistoryList.Items.Clear();
			m_HistoryList.Items.AddRange(m_History.ToArray());
			m_HistoryList.SelectedIndex = Math.Min(m_HistoryPosition, m_History.Count - 1);
		}

		/// <summary>
		/// The entry shown, 0 the newest; setting it goes to that entry's location.
		/// </summary>
		public int HistoryPosition
		{
			get { return m_HistoryPosition; }
			set
			{
				m_HistoryPosition = value;
				if (value >= m_History.Count)
					return;
				m_HistoryGotoInProgress = true;
				try
				{
					Navigate(((HistoryItem)m_History[value]).Location);
				}
				finally
				{
					m_HistoryGotoInProgress = false;
				}
				m_HistoryList.SelectedIndex = value;
			}
		}

		public int HistoryCount
		{
			get { return m_History.Count; }
		}

		public List<IHistoryItem> HistoryItems
		{
			get { return m_History; }
		}

		public bool HistoryGotoInProgress
		{
			get { return m_HistoryGotoInProgress; }
		}
	}
}

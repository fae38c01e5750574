// Stand-in for the framework's where-used viewer (QuataTro.Util.WhereUsedViewer) and its generic browser proxy
// (QuataTro.Util.Generics.BrowserProxy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.UI.Sys;

namespace QuataTro.Util
{
	/// <summary>
	/// Shows, for the variable it is given, a tree of the places that use it, with a Browse button that
	/// picks another variable from the current user block.
	/// </summary>
	public class WhereUsedViewer : UserControl
	{
		protected TreeView m_TreeView;
		protected Button m_BrowseButton;
		protected Label m_MessageLbl;
		protected IVariable m_Variable;
		protected ISystemComponent m_SysComponent;
		private IComponentFrameWnd m_ComponentFrame;

		public WhereUsedViewer()
		{
			m_TreeView = new TreeView();
			m_TreeView.Name = "m_TreeView";
			m_TreeView.Dock = DockStyle.Fill;
			m_TreeView.HideSelection = false;
			m_TreeView.ImageList = new ImageList();
			m_TreeView.ImageList.Images.Add(new Bitmap(16, 16));
			m_TreeView.ImageList.Images.Add(new Bitmap(16, 16));
			m_BrowseButton = new Button();
			m_BrowseButton.Name = "m_BrowseButton";
			m_BrowseButton.Text = "Browse...";
			m_BrowseButton.Dock = DockStyle.Right;
			m_MessageLbl = new Label();
			m_MessageLbl.Name = "m_MessageLbl";
			m_MessageLbl.Dock = DockStyle.Bottom;
			m_MessageLbl.Height = 18;
			Controls.Add(m_TreeView);
			Controls.Add(m_BrowseButton);
			Controls.Add(m_MessageLbl);
		}

		public IComponentFrameWnd ComponentFrame
		{
			get { return m_ComponentFrame; }
			set { m_ComponentFrame = value; }
		}

		public ISystemComponent SysComponent
		{
			get { return m_SysComponent; }
			set { m_SysComponent = value; }
		}

		public IVariable WhereUsedVariable
		{
			get { return m_Variable; }
			set { m_Variable = value; }
		}

		protected virtual ISymbolList RootSymbolList
		{
			get { return null; }
		}

		protected bool IsPinOutput(IPinVariable pin)
		{
			return false;
		}

		protected void PopulateSubTree(TreeNode node, IVariable variable, ref bool foundFirstVariable)
		{
		}
	}
}

namespace QuataTro.Util.Generics
{
	/// <summary>
	/// Hands a browser the lists it may pick TItem items from; enumerated, one DictionaryEntry a list: its
	/// name (the list's text) and its TItem items.
	/// </summary>
	public class BrowserProxy<TItem, TList> : IBrowse, IEnumerable where TList : IEnumerable
	{
		private TList[] m_Lists;
		private bool m_NavigateWithoutRoot;

		public BrowserProxy(TList[] lists)
		{
			m_Lists = lists;
		}

		public TList[] Lists
		{
			get { return m_Lists; }
		}

		public bool NavigateWithoutRoot
		{
			get { return m_NavigateWithoutRoot; }
			set { m_NavigateWithoutRoot = value; }
		}

		public IEnumerator GetEnumerator()
		{
			foreach (TList list in m_Lists)
				yield return new DictionaryEntry(list.ToString(), Items(list));
		}

		public List<TItem> Items(TList list)
		{
			List<TItem> items = new List<TItem>();
			foreach (object item in list)
				if (item is TItem)
					items.Add((TItem)item);
			return items;
		}
	}
}

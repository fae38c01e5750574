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
			m_BrowseButton.SetBounds(4, 4, 80, 24);
			Padding = new Padding(112, 0, 0, 0);
			m_MessageLbl = new Label();
			m_MessageLbl.Name = "m_MessageLbl";
			m_MessageLbl.Dock = DockStyle.Bottom;
			m_MessageLbl.Height = 18;
			Controls.Add(m_TreeView);
			Controls.Add(m_BrowseButton);
			Controls.Add(m_MessageLbl);
			m_BrowseButton.Click += delegate { Browse(); };
			m_TreeView.NodeMouseDoubleClick += delegate(object sender, TreeNodeMouseClickEventArgs e)
			{
				if (e.Node.Tag is ILocatable && m_ComponentFrame is ComponentFrameWnd)
					((ComponentFrameWnd)m_ComponentFrame).NavigateTo(((ILocatable)e.Node.Tag).Location);
			};
		}

		/// <summary>
		/// Lets the user pick a symbol of the enclosing user block and shows where it is used.
		/// </summary>
		private void Browse()
		{
			IVariable picked = (IVariable)PickSomethingDialog.Pick(FindForm(), "Where Used", "Pick the variable to show.", RootSymbolList);
			if (picked != null)
				WhereUsedVariable = picked;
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

		/// <summary>
		/// The variable shown: the tree holds it with the places that use it.
		/// </summary>
		public IVariable WhereUsedVariable
		{
			get { return m_Variable; }
			set
			{
				m_Variable = value;
				m_TreeView.Nodes.Clear();
				m_MessageLbl.Text = "";
				if (value == null)
					return;
				bool foundFirstVariable = false;
				TreeNode node = m_TreeView.Nodes.Add(value.FullName);
				node.Tag = value;
				PopulateSubTree(node, value, ref foundFirstVariable);
				m_TreeView.ExpandAll();
			}
		}

		protected virtual ISymbolList RootSymbolList
		{
			get { return null; }
		}

		protected bool IsPinOutput(IPinVariable pin)
		{
			IControllerVariable variable = pin as IControllerVariable;
			return variable != null && variable.VarDefUsage == VarDefUsage.Output;
		}

		/// <summary>
		/// Adds below the node each variable whose connection leads to the variable, and their users in
		/// turn; the first output found (the one that drives it) gets image 1 and sets foundFirstVariable.
		/// </summary>
		protected void PopulateSubTree(TreeNode node, IVariable variable, ref bool foundFirstVariable)
		{
			if (node.Level > 16)
				return;
			foreach (QuataTro.Host.ModelNode candidate in ((QuataTro.Host.ModelNode)variable).Container.AllNodes())
			{
				QuataTro.Host.Variable user = candidate as QuataTro.Host.Variable;
				if (user == null || user.ResolveConnection() != variable)
					continue;
				TreeNode child = node.Nodes.Add(user.FullName);
				child.Tag = user;
				if (!foundFirstVariable && user is IPinVariable && IsPinOutput((IPinVariable)user))
				{
					child.ImageIndex = child.SelectedImageIndex = 1;
					foundFirstVariable = true;
				}
				PopulateSubTree(child, user, ref foundFirstVariable);
			}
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

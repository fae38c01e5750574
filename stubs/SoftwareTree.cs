// Stand-in for the host program's software tree (QuataTro.UI.SoftwareTree): the tree of a container's block
// libraries, the detail area where the editor's factory puts the control for the selected node, and a PropertyGrid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.DocumentView;
using QuataTro.Host;
using QuataTro.InternalInterfaces;
using QuataTro.Util;

namespace QuataTro.UI.SoftwareTree
{
	public interface ISoftwareDetailViewFactory
	{
		Control CreateTableDefEditor(SoftwareDetailView detailView, ITableDef target);
		Control CreateProgramVariableGrid(SoftwareDetailView detailView, IProgram prog, object var);
		Control CreateUserBlockVariableGrid(SoftwareDetailView detailView, IUserBlock block, object var);
		Control CreateBlockVariableGrid(SoftwareDetailView detailView, IBlock block, object var);
		Control CreateAttributesGrid(SoftwareDetailView detailView, IUserAttributeList attrlist, object attr);
		Control CreateProgramGrid(SoftwareDetailView detailView, IProgram prog);
		Control CreateProgramDefGrid(SoftwareDetailView detailView, IProgramDef prog);
	}

	public interface ISoftwareDetailViewHost
	{
		IDocument Document { get; }
		PropertyGrid PropertyGrid { get; }
	}

	/// <summary>
	/// The area that shows one detail control at a time.
	/// </summary>
	public class SoftwareDetailView : Panel
	{
		private ISoftwareDetailViewHost m_Host;
		private Control m_View;

		public SoftwareDetailView(ISoftwareDetailViewHost host)
		{
			m_Host = host;
		}

		public Control DetailView { get { return m_View; } }
		public ISoftwareDetailViewHost Host { get { return m_Host; } }

		public void CloseDetailView()
		{
			if (m_View != null)
			{
				Controls.Remove(m_View);
				if (!m_View.IsDisposed)
					m_View.Dispose();
				m_View = null;
			}
			if (m_Host.PropertyGrid != null)
				m_Host.PropertyGrid.SelectedObject = null;
		}

		public void SetDetailView(Control view, bool b)
		{
			if (view == m_View)
				return;
			if (m_View != null && !m_View.IsDisposed)
				CloseDetailView();
			m_View = view;
			if (view != null)
			{
				view.Dock = DockStyle.Fill;
				Controls.Add(view);
			}
		}
	}

	public class SoftwareControl : UserControl, IView, IVectorableUI, ISoftwareDetailViewHost
	{
		private SoftwareTreeControl m_Tree = new SoftwareTreeControl();
		private SoftwareDetailView m_DetailView;
		private PropertyGrid m_PropertyGrid = new PropertyGrid();
		private IBlockLibraries m_Target;
		private IDocument m_Document;
		private ISoftwareDetailViewFactory m_Factory;
		private bool m_Rebuilding;
		private Hashtable m_Values = new Hashtable();

		public SoftwareControl()
		{
			m_DetailView = new SoftwareDetailView(this);
			Panel right = new Panel();
			right.Dock = DockStyle.Fill;
			m_Tree.Dock = DockStyle.Left;
			m_Tree.Width = 260;
			m_Tree.HideSelection = false;
			m_DetailView.Dock = DockStyle.Fill;
			m_PropertyGrid.Dock = DockStyle.Bottom;
			m_PropertyGrid.Height = 150;
			Splitter bottomSplitter = new Splitter();
			bottomSplitter.Dock = DockStyle.Bottom;
			right.Controls.Add(m_DetailView);
			right.Controls.Add(bottomSplitter);
			right.Controls.Add(m_PropertyGrid);
			Splitter leftSplitter = new Splitter();
			leftSplitter.Dock = DockStyle.Left;
			Controls.Add(right);
			Controls.Add(leftSplitter);
			Controls.Add(m_Tree);
			m_Tree.AfterSelect += Tree_AfterSelect;
			m_PropertyGrid.PropertyValueChanged += PropertyGrid_PropertyValueChanged;
		}

		public SoftwareTreeControl SoftwareTree { get { return m_Tree; } }
		public SoftwareDetailView DetailView { get { return m_DetailView; } }
		public PropertyGrid PropertyGrid { get { return m_PropertyGrid; } }
		public IDocument Document { get { return m_Document; } set { m_Document = value; } }

		public ISoftwareDetailViewFactory DetailViewFactory
		{
			get { return m_Factory; }
			set { m_Factory = value; }
		}

		public object Target
		{
			set
			{
				m_Target = value as IBlockLibraries;
				RebuildTree();
			}
		}

		/// <summary>
		/// One node per library and, below each, the objects it holds; the selection is kept by locator.
		/// </summary>
		public void RebuildTree()
		{
			RebuildTree(false);
		}

		/// <summary>
		/// Rebuilds the tree; showDetail makes the detail area show the selected object afresh.
		/// </summary>
		public void RebuildTree(bool showDetail)
		{
			Locator selected = CurrentLocation != null ? CurrentLocation.Location : null;
			List<Locator> expanded = new List<Locator>();
			Expanded(m_Tree.Nodes, expanded, false);
			m_Rebuilding = true;
			m_Tree.BeginUpdate();
			try
			{
				m_Tree.Nodes.Clear();
				if (m_Target != null)
					foreach (ModelNode library in m_Target)
						m_Tree.Nodes.Add(CreateNode(library));
				Expanded(m_Tree.Nodes, expanded, true);
			}
			finally
			{
				m_Tree.EndUpdate();
				m_Rebuilding = false;
			}
			if (selected != null)
			{
				m_Rebuilding = true;
				SelectNode(selected);
				m_Rebuilding = false;
				if (showDetail)
					ShowDetail(m_Tree.SelectedNode != null ? m_Tree.SelectedNode.Tag : null, false);
			}
		}

		/// <summary>
		/// Collects the locators of the expanded nodes, or (restore) expands the nodes at them.
		/// </summary>
		private static void Expanded(TreeNodeCollection nodes, List<Locator> expanded, bool restore)
		{
			foreach (TreeNode node in nodes)
			{
				Locator loc = ((ModelNode)node.Tag).Location;
				if (restore && expanded.Contains(loc))
					node.Expand();
				else if (!restore && node.IsExpanded)
					expanded.Add(loc);
				Expanded(node.Nodes, expanded, restore);
			}
		}

		private static TreeNode CreateNode(ModelNode node)
		{
			TreeNode treeNode = new TreeNode(node.Name);
			treeNode.Tag = node;
			foreach (ModelNode child in node.Children)
				treeNode.Nodes.Add(CreateNode(child));
			return treeNode;
		}

		public ILocatable CurrentLocation
		{
			get { return m_Tree.SelectedNode != null ? m_Tree.SelectedNode.Tag as ILocatable : null; }
		}

		private bool SelectNode(Locator loc)
		{
			TreeNode found = FindNode(m_Tree.Nodes, loc);
			if (found == null)
				return false;
			m_Tree.SelectedNode = found;
			return true;
		}

		private static TreeNode FindNode(TreeNodeCollection nodes, Locator loc)
		{
			foreach (TreeNode node in nodes)
			{
				ILocatable item = node.Tag as ILocatable;
				if (item != null && item.Location.Equals(loc))
					return node;
				TreeNode found = FindNode(node.Nodes, loc);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Selects the node at the locator; the libraries stand at the given level.
		/// </summary>
		public bool NavigateTo(Locator loc, int level)
		{
			return SelectNode(loc);
		}

		private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (m_Rebuilding)
				return;
			IHistoryLog history = FindForm() as IHistoryLog;
			if (history != null && !history.HistoryGotoInProgress)
				history.AddHistoryLocation(this);
			ShowDetail(e.Node.Tag);
		}

		/// <summary>
		/// Puts the factory's control for the object into the detail area: a variable, attribute or top block is
		/// shown in its owner's grid. Inside a password protected user block the protection is asked first
		/// (prompt: whether the password may be asked for); refused, the area stays empty. The area keeps the focus
		/// of the control it replaces, as Mono loses the focus of a destroyed control for good.
		/// </summary>
		public void ShowDetail(object obj)
		{
			ShowDetail(obj, true);
		}

		private void ShowDetail(object obj, bool prompt)
		{
			if (m_DetailView.ContainsFocus)
				m_DetailView.Focus();
			Control view = null;
			object var = null;
			if (obj is Variable || obj is UserAttribute || obj is TopUserBlock)
			{
				var = obj;
				obj = ((ModelNode)obj).m_Parent;
			}
			UserBlock owner = obj is ModelNode ? ((ModelNode)obj).OwnerBlock : null;
			if (m_Factory != null && (owner == null || owner.Protection.CanAccess(AccessRight.Read, prompt)))
			{
				if (obj is IUserBlock)
					view = m_Factory.CreateUserBlockVariableGrid(m_DetailView, (IUserBlock)obj, var);
				else if (obj is IBlock)
					view = m_Factory.CreateBlockVariableGrid(m_DetailView, (IBlock)obj, var);
				else if (obj is IUserAttributeList)
					view = m_Factory.CreateAttributesGrid(m_DetailView, (IUserAttributeList)obj, var);
				else if (obj is IProgramDef)
					view = m_Factory.CreateProgramDefGrid(m_DetailView, (IProgramDef)obj);
				else if (obj is ITableDef)
					view = m_Factory.CreateTableDefEditor(m_DetailView, (ITableDef)obj);
				else if (obj is IProgram)
					view = m_Factory.CreateProgramGrid(m_DetailView, (IProgram)obj);
			}
			if (view == null)
				m_DetailView.CloseDetailView();
			else
				m_DetailView.SetDetailView(view, true);
			if (view != null && var == null && obj is UserBlock)
			{
				m_PropertyGrid.SelectedObject = obj;
				foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(obj))
					m_Values[property.Name] = property.GetValue(obj);
			}
		}

		/// <summary>
		/// A property of the user block shown in the PropertyGrid is one undoable change of the document, from the
		/// value it had when shown or last changed (Mono's OldValue holds the new one); a password change marks the
		/// document modified through the protection's PasswordChanged.
		/// </summary>
		private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			DocumentBase doc = m_Document as DocumentBase;
			PropertyDescriptor property = e.ChangedItem.PropertyDescriptor;
			if (doc == null || !(m_PropertyGrid.SelectedObject is UserBlock) || property.Name == "Password")
				return;
			doc.CTS.SetModified(UndoRecord_PropertyChange.Step(m_PropertyGrid.SelectedObject, property, m_Values[property.Name], e.ChangedItem.Value), this);
			m_Values[property.Name] = e.ChangedItem.Value;
		}

		/// <summary>
		/// A change of the model rebuilds the tree; the detail view is made afresh unless it sent the change.
		/// </summary>
		public void OnUpdate(object sender, object hint, Enum flags)
		{
			UpdateFlag update = flags is UpdateFlag ? (UpdateFlag)flags : 0;
			if (flags != null && (update & ~(UpdateFlag.FrameWindowTextUpdate | UpdateFlag.ErrorLogUpdate)) == 0)
				return;
			Control control = sender as Control;
			RebuildTree(control == null || !m_DetailView.Contains(control));
		}

		void IView.Close() {}
	}
}

// Stand-in for the host program's software tree control (QuataTro.UI.SoftwareTree), the tree of the SoftwareControl:
// a click selects one node, Ctrl+click adds a node to the selection or takes it out.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace QuataTro.UI.SoftwareTree
{
	public class SoftwareTreeControl : TreeView
	{
		private ArrayList m_Selected = new ArrayList();

		/// <summary>
		/// The objects of the selected nodes still in the tree, in the order they were selected.
		/// </summary>
		public ArrayList GetSelectedDataObjects()
		{
			ArrayList objects = new ArrayList();
			foreach (TreeNode node in m_Selected)
				if (node.TreeView == this && node.Tag != null)
					objects.Add(node.Tag);
			return objects;
		}

		/// <summary>
		/// Adds the node to the selection or takes it out, and marks it so.
		/// </summary>
		public void SetSelected(TreeNode node, bool selected)
		{
			m_Selected.Remove(node);
			if (selected)
				m_Selected.Add(node);
			node.BackColor = selected ? Color.LightSteelBlue : Color.Empty;
		}

		protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
		{
			e.Cancel = ModifierKeys == Keys.Control && e.Action == TreeViewAction.ByMouse;
			base.OnBeforeSelect(e);
		}

		/// <summary>
		/// A click gives the tree the focus before it selects: Mono loses the focus for good when a grid's open cell
		/// editor closes as the focus leaves it, and keys and shortcuts would then reach nothing.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			base.OnMouseDown(e);
		}

		protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
		{
			if (ModifierKeys == Keys.Control)
				SetSelected(e.Node, !m_Selected.Contains(e.Node));
			base.OnNodeMouseClick(e);
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			foreach (TreeNode node in m_Selected.ToArray())
				SetSelected(node, false);
			SetSelected(e.Node, true);
			base.OnAfterSelect(e);
		}
	}
}

// Stand-in for the host program's software tree control (QuataTro.UI.SoftwareTree), the tree of the SoftwareControl.
using System;
using System.Collections;
using System.Windows.Forms;

namespace QuataTro.UI.SoftwareTree
{
	public class SoftwareTreeControl : TreeView
	{
		public ArrayList GetSelectedDataObjects()
		{
			ArrayList objects = new ArrayList();
			if (SelectedNode != null && SelectedNode.Tag != null)
				objects.Add(SelectedNode.Tag);
			return objects;
		}
	}
}

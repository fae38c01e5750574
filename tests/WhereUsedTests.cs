/*
 * Checks the Where Used viewer of a library frame. A variable is set as the frame's
 * WhereUsedVariable, the viewer is reached through private fields, and its private Find All click
 * handler is run by reflection. The tree it fills is flattened into indented text so that a whole
 * result is compared at once.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.UI.Sys;
using QuataTro.Util;
using Xunit;

namespace QuataTro.UI.Library.Tests
{
	public class WhereUsedTests
	{
		private static WhereUsedViewer Show(LibraryFrameWnd frame, string path)
		{
			frame.WhereUsedVariable = (IVariable)frame.LibraryContainer.Find(FindTests.At(frame, path), 1);
			return FindTests.Field<WhereUsedViewer>(FindTests.Field<AuxTabs>(frame, "m_AuxTabs"), "m_WhereUsedViewer");
		}

		private static void FindAll(WhereUsedViewer viewer)
		{
			viewer.GetType().GetMethod("m_FindAllButton_Click", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(viewer, new object[] { null, EventArgs.Empty });
		}

		private static string Lines(TreeNodeCollection nodes, string indent)
		{
			// Each node becomes one line, indented two spaces per depth, with " (output)" when it
			// shows image 1; its children follow it.
			return String.Concat(nodes.Cast<TreeNode>().Select(n =>
				indent + n.Text + (n.ImageIndex == 1 ? " (output)" : "") + "\n" + Lines(n.Nodes, indent + "  ")));
		}

		[Fact]
		public void FindAllAddsEachGlobalRootWithItsUsers()
		{
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(), "Sample"))
			{
				WhereUsedViewer viewer = Show(frame, "Pumping.ValveCtl.PumpOn");
				FindAll(viewer);
				// Two roots result: PumpOn with its user, and PumpCtl.Running, under which PumpOn
				// appears again with its own user.
				Assert.Equal(
					"Sample.Pumping.ValveCtl.PumpOn\n" +
					"  Sample.Pumping.ValveCtl.OR_1.IN1\n" +
					"Sample.Pumping.PumpCtl.Running\n" +
					"  Sample.Pumping.PumpCtl.AND_1.OUT (output)\n" +
					"  Sample.Pumping.ValveCtl.PumpOn\n" +
					"    Sample.Pumping.ValveCtl.OR_1.IN1\n",
					Lines(FindTests.Field<TreeView>(viewer, "m_TreeView").Nodes, ""));
			}
		}

		[Fact]
		public void FindAllOnAVariableNoBlockHasGloballyTellsSo()
		{
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(), "Sample"))
			{
				WhereUsedViewer viewer = Show(frame, "Pumping.PumpCtl.Latch");
				string message = null;
				// The message box text is read from its msgbox_text field before closing; the tree
				// then keeps only its single node.
				Sample.Answer(form => { message = FindTests.Field<string>(form, "msgbox_text"); form.Close(); });
				FindAll(viewer);
				Assert.Equal(String.Format(LibraryComponentUIResources.LibVarNotGlobal, "Latch"), message);
				Assert.Single(FindTests.Field<TreeView>(viewer, "m_TreeView").Nodes);
			}
		}
	}
}

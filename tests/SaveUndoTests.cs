/*
 * Drives a library frame through save, undo and redo, and the external library browser, then
 * checks the library list, the modified state of the document's CTS and the rows written to disk.
 * Each test opens its own copy of the sample workspace, some with Library.xml edited first.
 * Sample.Answer is armed before the step that opens a modal window, so the timer answers that
 * window while the step blocks. Values are entered through the PropertyGrid item's SetValue and
 * the grid's own edit control, not by setting the model directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.Host;
using QuataTro.UI.Controller;
using QuataTro.UI.SoftwareTree;
using QuataTro.Util;
using Xunit;

namespace QuataTro.UI.Library.Tests
{
	public class SaveUndoTests
	{
		/// <summary>
		/// Replaces every AND block type in the XML; the tests pass ADD, which makes the frame show
		/// the library browser.
		/// </summary>
		private static string WithBlock(string type, string xml)
		{
			return xml.Replace("Type=\"AND\"", "Type=\"" + type + "\"");
		}

		/// <summary>
		/// Answers the next library browser: sets the first item's check, then clicks the button.
		/// </summary>
		private static void AnswerBrowser(bool check, string button)
		{
			Sample.Answer(delegate(Form form)
			{
				Assert.IsType<ExternalLibraryBrowser>(form);
				CheckedListBox list = Find(form);
				// This assumes the browser lists at least one library; only the first item's check
				// is set.
				list.SetItemChecked(0, check);
				Sample.Click(form, button);
			});
		}

		private static CheckedListBox Find(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				// The search is depth-first: a control's descendants are searched before its later
				// siblings, and the result is null when no CheckedListBox exists.
				CheckedListBox found = control as CheckedListBox ?? Find(control);
				if (found != null)
					return found;
			}
			return null;
		}

		[Fact]
		public void ReferencingTheMissingBlocksLibraryAndSavingKeepsItOnReopen()
		{
			string folder = Sample.CopyWorkspace(xml => WithBlock("ADD", xml));
			using (LibraryFrameWnd frame = Sample.Open(folder, "Sample"))
			{
				// The answer is armed before Show because showing the frame raises the browser;
				// ticking the first library and pressing OK changes the document, so the title
				// gains '*'.
				AnswerBrowser(true, "OK");
				frame.Show();
				Assert.EndsWith("*", frame.Text);
				Assert.True(frame.CommandRouter.Execute("FileSave"));
				Assert.False(frame.ComponentDoc.CTS.IsDirty());
				Assert.Equal("Sample", frame.Text);
			}
			// Reopening from disk proves that the reference was saved: MathBlocks follows the two
			// libraries the sample already had.
			using (LibraryFrameWnd frame = Sample.Open(folder, "Sample"))
				Assert.Equal(new[] { "StdBlocks", "Pumping", "MathBlocks" }, frame.LibraryContainer.Libraries.GetLibraries());
		}

		[Fact]
		public void SaveIsOfferedOnlyWhenModifiedAndWritableAndAFailedWriteStaysModified()
		{
			string folder = Sample.CopyWorkspace();
			string file = Path.Combine(Path.Combine(folder, "Sample"), "Library.xml");
			using (LibraryFrameWnd frame = Sample.Open(folder, "Sample"))
			{
				Assert.False(frame.CommandRouter.QueryState("FileSave").Enabled);
				frame.ComponentDoc.CTS.SetModifiedNoUndo();
				Assert.True(frame.CommandRouter.QueryState("FileSave").Enabled);
				// A directory with the file's name makes the write fail: the error box is answered
				// with OK, Execute still returns true, and the document stays modified.
				File.Delete(file);
				Directory.CreateDirectory(file);
				bool shown = false;
				Sample.Answer(delegate(Form box) { shown = true; Sample.Click(box, "OK"); });
				Assert.True(frame.CommandRouter.Execute("FileSave"));
				Assert.True(shown);
				Assert.True(frame.ComponentDoc.CTS.IsDirty());
				// The directory is removed so the original file can be copied back and made
				// read-only for the second check.
				Directory.Delete(file);
			}
			File.Copy(Path.Combine(Path.Combine(Path.Combine(Sample.SampleDirectory, "workspace"), "Sample"), "Library.xml"), file);
			File.SetAttributes(file, FileAttributes.ReadOnly);
			using (LibraryFrameWnd frame = Sample.Open(folder, "Sample"))
			{
				frame.ComponentDoc.CTS.SetModifiedNoUndo();
				// With a read-only file, a modified document is not enough: Save stays disabled.
				Assert.False(frame.CommandRouter.QueryState("FileSave").Enabled);
			}
		}

		[Fact]
		public void UndoOfTheBrowsersRemovalPutsTheLibraryBackAtItsPlaceAndRedoRemovesItAgain()
		{
			// The reference is inserted before the user block library, so MathBlocks sits between
			// StdBlocks and Pumping, the place that undo must restore.
			string folder = Sample.CopyWorkspace(xml => xml.Replace("<UserBlockLibrary ", "<Reference Path=\"MarkVIe/1.0/MathBlocks/MathBlocks.xml\" />\n  <UserBlockLibrary "));
			using (LibraryFrameWnd frame = Sample.Open(folder, "Sample"))
			{
				IBlockLibraries libraries = frame.LibraryContainer.Libraries;
				AnswerBrowser(false, "OK");
				// Unticking the first library (MathBlocks here) and pressing OK removes it; the
				// returned record is passed to SetModified so it becomes an undoable step.
				IUndoRecordMultiple record = ExternalLibraryBrowser.DoLibraryBrowserDialog(frame.LibraryContainer, frame);
				frame.ComponentDoc.CTS.SetModified(record);
				Assert.Equal(new[] { "StdBlocks", "Pumping" }, libraries.GetLibraries());
				Assert.True(frame.CommandRouter.Execute("EditUndo"));
				Assert.Equal(new[] { "StdBlocks", "MathBlocks", "Pumping" }, libraries.GetLibraries());
				Assert.True(frame.CommandRouter.Execute("EditRedo"));
				Assert.Equal(new[] { "StdBlocks", "Pumping" }, libraries.GetLibraries());
			}
		}

		[Fact]
		public void CancellingTheBrowserOnABlockNotFoundChangesNothing()
		{
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(xml => WithBlock("ADD", xml)), "Sample"))
			{
				// Cancel must leave the list, the undo stack and the modified flag untouched.
				AnswerBrowser(true, "Cancel");
				frame.Show();
				Assert.Equal(new[] { "StdBlocks", "Pumping" }, frame.LibraryContainer.Libraries.GetLibraries());
				Assert.False(frame.ComponentDoc.CTS.CanUndo());
				Assert.False(frame.ComponentDoc.CTS.IsDirty());
			}
		}

		/// <summary>
		/// Enters the text as the PropertyGrid's value of the shown object's property, as its edit box does.
		/// </summary>
		private static void Enter(PropertyGrid grid, string label, string text)
		{
			// The search climbs from the selected item to the root, then matches labels only among
			// the grandchildren (the rows under each category).
			GridItem root = grid.SelectedGridItem;
			while (root.Parent != null)
				root = root.Parent;
			GridItem item = root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).First(i => i.Label == label);
			// SetValue(object, out string) is looked up on the item's runtime type and invoked
			// with the text; the out message is ignored.
			item.GetType().GetMethod("SetValue", new[] { typeof(object), typeof(string).MakeByRefType() }).Invoke(item, new object[] { text, null });
		}

		private static void EnterCell(DataGridView grid, int row, int column, string text)
		{
			// The cell is made current first so that BeginEdit opens the edit control on that
			// cell; EndEdit commits the text.
			grid.CurrentCell = grid[column, row];
			grid.BeginEdit(true);
			grid.EditingControl.Text = text;
			grid.EndEdit();
		}

		[Fact]
		public void PropertyGridAndTableEditsAreUndoneAndRedoneAndAnUnchangedCellRecordsNothingAndTheDetailAreaKeepsTheFocus()
		{
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(), "Sample"))
			{
				frame.Show();
				SoftwareControl control = (SoftwareControl)frame.SoftwareControl;
				DetailViewTests.Select(frame, "Pumping", "PumpCtl");
				UserBlock block = (UserBlock)control.PropertyGrid.SelectedObject;
				Enter(control.PropertyGrid, "Description", "Edited");
				Assert.Equal("Edited", block.Description);
				TableDefEditControl table = (TableDefEditControl)DetailViewTests.Select(frame, "Pumping", "FlowCurve");
				TableRow row = (TableRow)table.Grid.Rows[1].Tag;
				// Row 1 already holds Y = 120 (50/120), so this entry changes nothing and records
				// nothing; only the 150 entry is recorded, which is why a single "Change Y" is
				// listed.
				EnterCell(table.Grid, 1, 1, "120");
				EnterCell(table.Grid, 1, 1, "150");
				Assert.Equal(new[] { "Change Y", "Change Description" }, frame.ComponentDoc.CTS.UndoRecords.Select(r => r.Name));
				// The grid gets the focus so that the test can check that undo leaves the focus
				// inside the detail view.
				table.Grid.Focus();
				Assert.True(frame.CommandRouter.Execute("EditUndo"));
				Assert.Equal(120, row.Y);
				Assert.True(control.DetailView.ContainsFocus);
				Assert.True(frame.CommandRouter.Execute("EditUndo"));
				Assert.Equal("Starts and stops a pump", block.Description);
				Assert.True(frame.CommandRouter.Execute("EditRedo"));
				Assert.Equal("Edited", block.Description);
				Assert.True(frame.CommandRouter.Execute("EditRedo"));
				Assert.Equal(150, row.Y);
			}
		}

		/// <summary>
		/// Makes the edit in FlowCurve's table editor, sees the document marked modified and saves it; gives back
		/// the rows written, as X/Y.
		/// </summary>
		private static string[] EditTableAndSave(Action<DataGridView> edit)
		{
			string folder = Sample.CopyWorkspace();
			using (LibraryFrameWnd frame = Sample.Open(folder, "Sample"))
			{
				frame.Show();
				edit(((TableDefEditControl)DetailViewTests.Select(frame, "Pumping", "FlowCurve")).Grid);
				Assert.EndsWith("*", frame.Text);
				Assert.True(frame.CommandRouter.Execute("FileSave"));
			}
			// Only rows whose X and Y are plain digits match, in file order, each as "X/Y".
			return Regex.Matches(File.ReadAllText(Path.Combine(folder, "Sample", "Library.xml")), "<Row X=\"(\\d+)\" Y=\"(\\d+)\"")
				.Cast<Match>().Select(m => m.Groups[1] + "/" + m.Groups[2]).ToArray();
		}

		[Fact]
		public void ARowTypedIntoTheNewRowIsKeptAndSaved()
		{
			Assert.Equal(new[] { "0/0", "50/120", "100/180", "150/200" }, EditTableAndSave(delegate(DataGridView grid)
			{
				// Row index 3 is the new row after 0/0, 50/120 and 100/180; typing X and then Y
				// commits 150/200.
				EnterCell(grid, 3, 0, "150");
				EnterCell(grid, 3, 1, "200");
			}));
		}

		[Fact]
		public void ARowDeletedWithTheDeleteKeyMarksTheDocumentModifiedAndIsNotSaved()
		{
			Assert.Equal(new[] { "0/0", "100/180" }, EditTableAndSave(delegate(DataGridView grid)
			{
				grid.ClearSelection();
				grid.Rows[1].Selected = true;
				// OnKeyDown is protected, so Delete is sent by reflection with only row 1 (50/120)
				// selected.
				typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyEventArgs(Keys.Delete) });
			}));
		}
	}
}

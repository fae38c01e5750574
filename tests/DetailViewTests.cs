/*
 * Each test opens a LibraryFrameWnd on a copied sample workspace and checks what the detail view
 * and its editors do for one node. The checks cover the pin grid of a user block and its append
 * row, the attribute grid and its value dialog, the pins an inner block's grid hides, the property
 * editors a pin gets, what the connection browser lists, and how a password opens and closes a
 * block. Select walks the software tree by node names, and Editor calls the factory's non-public
 * OnVariablePropertyEdit by reflection. Block finds a user block by name in the Pumping library.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.Host;
using QuataTro.UI.Controller;
using QuataTro.UI.SoftwareTree;
using Xunit;

namespace QuataTro.UI.Library.Tests
{
	public class DetailViewTests
	{
		/// <summary>
		/// Selects the tree node at the path of names and gives the detail view's control; the tree raises
		/// AfterSelect only once it has its handle.
		/// </summary>
		internal static Control Select(LibraryFrameWnd frame, params string[] path)
		{
			SoftwareControl control = (SoftwareControl)frame.SoftwareControl;
			TreeNodeCollection nodes = control.SoftwareTree.Nodes;
			TreeNode node = null;
			foreach (string name in path)
			{
				node = nodes.Cast<TreeNode>().First(n => n.Text == name);
				nodes = node.Nodes;
			}
			// Reading Handle creates the tree's window handle if it has none; GC.KeepAlive only
			// gives that read a use.
			GC.KeepAlive(control.SoftwareTree.Handle);
			control.SoftwareTree.SelectedNode = node;
			// This can be null, as it is for a locked block in the password test.
			return control.DetailView.DetailView;
		}

		private static object Editor(LibraryFrameWnd frame, object variable, string property)
		{
			MethodInfo method = typeof(LibraryDetailViewFactory).GetMethod("OnVariablePropertyEdit", BindingFlags.NonPublic | BindingFlags.Instance);
			// The variable is passed as a one-element array. A null result means no editor, as the
			// read-only case expects. Invoke wraps any exception the method throws in a
			// TargetInvocationException.
			return method.Invoke(frame.DetailViewFactory, new object[] { new[] { variable }, property });
		}

		private static UserBlock Block(LibraryFrameWnd frame, string name)
		{
			IUserBlockLibrary library = (IUserBlockLibrary)frame.LibraryContainer.Libraries.Library("Pumping");
			// First throws if the library holds no block of that name.
			return library.UserBlocks.Cast<UserBlock>().First(b => b.Name == name);
		}

		private static void Password(string password)
		{
			// Fills the password dialog's m_Password box and clicks OK, so it is called before the
			// step that shows that dialog.
			Sample.Answer(form =>
			{
				form.Controls["m_Password"].Text = password;
				Sample.Click(form, "OK");
			});
		}

		[Fact]
		public void UserBlockGridListsItsPinsAndAppendAddsOneThatSaveWrites()
		{
			string folder = Sample.CopyWorkspace();
			using (LibraryFrameWnd frame = Sample.Open(folder, "Sample"))
			{
				frame.Show();
				VariableDataGrid grid = (VariableDataGrid)Select(frame, "Pumping", "PumpCtl");
				// Rows lists the grid's objects, not its display rows, so the append row is not in
				// this list.
				Assert.Equal(new[] { "Start", "Running", "Latch", "PumpSpeed", "PumpMode" }, grid.Rows.Select(r => ((IVariable)r).Name));
				// An empty name committed in the append row (*) adds nothing.
				grid.Grid.CurrentCell = grid.Grid.Rows[5].Cells[0];
				// Row index 5 set above is the append row after the five pins. BeginEdit(false)
				// opens the editor without selecting its text.
				grid.Grid.BeginEdit(false);
				grid.Grid.EditingControl.Text = "";
				grid.Grid.EndEdit();
				// The count stays five. The document is neither dirty nor undoable, so the empty
				// commit recorded no command.
				Assert.Equal(5, grid.Rows.Count);
				Assert.False(frame.ComponentDoc.CTS.IsDirty());
				Assert.False(frame.ComponentDoc.CTS.CanUndo());
				grid.AppendNewObject();
				// Appending gives the new pin the default name Pin1.
				Assert.Equal("Pin1", ((IVariable)grid.Rows.Last()).Name);
				Assert.True(frame.CommandRouter.Execute("FileSave"));
			}
			// This runs after the frame is disposed and reads the saved Library.xml from the
			// copied workspace's Sample folder.
			Assert.Contains("<Pin Name=\"Pin1\"", File.ReadAllText(Path.Combine(folder, "Sample", "Library.xml")));
		}

		[Fact]
		public void TheOneRowOfTheAttributesShowsWhenClickedAndItsValueEditsAsPlainText()
		{
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(), "Sample"))
			{
				frame.Show();
				DataGridView grid = ((VariableDataGrid)Select(frame, "Pumping", "PumpCtl", "Attributes")).Grid;
				Rectangle cell = grid.GetCellDisplayRectangle(0, 0, false);
				// A left press 5 pixels inside the first cell, raised through the protected
				// OnMouseDown and OnMouseUp, stands for a real click.
				MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0);
				foreach (string method in new[] { "OnMouseDown", "OnMouseUp" })
					typeof(DataGridView).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { click });
				PropertyGrid properties = ((SoftwareControl)frame.SoftwareControl).PropertyGrid;
				Assert.Equal("Author", Assert.IsType<UserAttribute>(properties.SelectedObject).Name);
				// Lets queued messages run before the property grid's selected item is read.
				Application.DoEvents();
				GridItem value = properties.SelectedGridItem.Parent.GridItems["Value"];
				string title = null;
				// The dialog is answered before EditValue opens it. Its title is recorded, and its
				// one combo box is set to the new value.
				Sample.Answer(form =>
				{
					title = form.Text;
					form.Controls.OfType<ComboBox>().Single().Text = "Pumps team";
					Sample.Click(form, "OK");
				});
				UITypeEditor editor = (UITypeEditor)value.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
				// The Value grid item is passed as both context and service provider.
				Assert.Equal("Pumps team", editor.EditValue((ITypeDescriptorContext)value, (IServiceProvider)value, value.Value));
				Assert.Equal("Value of Author", title);
			}
		}

		[Fact]
		public void InnerBlockGridLeavesOutHiddenLocalPinsAndAddsNoRows()
		{
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(), "Sample"))
			{
				SymbolList pins = (SymbolList)Block(frame, "PumpCtl").Blocks.Cast<InnerBlock>().First().SymbolList;
				// Two hidden pins go into the first inner block: one with the default scope and
				// one with global scope.
				pins.Add(new PinVariable { Name = "HiddenLocal", Visibility = PinVisibility.Hidden });
				pins.Add(new PinVariable { Name = "HiddenGlobal", Visibility = PinVisibility.Hidden, Scope = Scope.Global });
				VariableDataGrid grid = (VariableDataGrid)Select(frame, "Pumping", "PumpCtl", "AND_1");
				// The hidden local pin is left out and the hidden global one is kept, after the
				// block's three pins.
				Assert.Equal(new[] { "IN1", "IN2", "OUT", "HiddenGlobal" }, grid.Rows.Select(r => ((IVariable)r).Name));
				// Four display rows for four pins means the grid adds no append row here.
				Assert.Equal(4, grid.Grid.Rows.Count);
			}
		}

		[Fact]
		public void ReadOnlyPropertiesKeepTheDefaultEditor()
		{
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(), "Sample"))
			{
				object start = Block(frame, "PumpCtl").Pins.Cast<object>().First();
				Assert.IsType<VariableBrowserEditor>(Editor(frame, start, "Connection"));
				Assert.IsType<UIVariableValueEditor>(Editor(frame, start, "Value"));
				Assert.IsType<UIEnumerationEditor>(Editor(frame, start, "EnumerationValues"));
				// ValveCtl is protected and its password was not entered: its pins are read-only.
				Assert.Null(Editor(frame, Block(frame, "ValveCtl").Pins.Cast<object>().First(), "Connection"));
			}
		}

		[Fact]
		public void ConnectionBrowserListsTheGlobalVariablesUnderTheirBlocks()
		{
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(), "Sample"))
			{
				VariableBrowserEditor editor = (VariableBrowserEditor)Editor(frame, Block(frame, "PumpCtl").Pins.Cast<object>().First(), "Connection");
				// Each DictionaryEntry is one list: its key is the block name and its value is the
				// IList of variables. Latch, one of PumpCtl's five pins, is not listed.
				Assert.Equal(new[] { "PumpCtl: Start Running PumpSpeed PumpMode", "ValveCtl: ValveOpen ValveDelay" },
					((IEnumerable)editor.Proxy).Cast<DictionaryEntry>().Select(l => l.Key + ": " + string.Join(" ", ((IList)l.Value).Cast<IVariable>().Select(v => v.Name))));
			}
		}

		[Fact]
		public void WrongPasswordKeepsTheBlockClosedUntilTheRightOneAndRestoreClosesItAgain()
		{
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(), "Sample"))
			{
				// The wrong password leaves ValveCtl closed, so selecting it shows no detail
				// control.
				Password("pump");
				Assert.Null(Select(frame, "Pumping", "ValveCtl"));
				Password("valve");
				Assert.NotNull(Select(frame, "Pumping", "ValveCtl", "ValveOpen"));
				Assert.NotNull(Select(frame, "Pumping", "ValveCtl"));
				// The Yes answer is set up before RestorePasswordProtection, which closes the open
				// block and clears the detail view.
				Sample.Answer(form => Sample.Click(form, "Yes"));
				Assert.True(frame.CommandRouter.Execute("RestorePasswordProtection"));
				Assert.Null(((SoftwareControl)frame.SoftwareControl).DetailView.DetailView);
				Block(frame, "ValveCtl").Password = "new";
				// Setting a block's password marks the document dirty.
				Assert.True(frame.ComponentDoc.CTS.IsDirty());
			}
		}
	}
}

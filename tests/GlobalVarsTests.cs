/*
 * These tests cover the Global Variables window that the ViewGlobalVars command opens and the
 * frame keeps in m_VariableGridWindow. They check its title, columns and owner names, that it is
 * reused while open and replaced after closing, and that a locked block's variables can be edited
 * only while it is unlocked. They also check that a variable whose local is foreign is left out,
 * and that a rename in another grid and its undo show up in the window.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.Host;
using QuataTro.UI.Controller;
using Xunit;

namespace QuataTro.UI.Library.Tests
{
	public class GlobalVarsTests
	{
		private static VariableGridWindow ViewGlobalVars(LibraryFrameWnd frame)
		{
			Assert.True(frame.CommandRouter.Execute("ViewGlobalVars"));
			// The window is read from the frame's private field after the command runs.
			return (VariableGridWindow)typeof(LibraryFrameWnd).GetField("m_VariableGridWindow", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frame);
		}

		private static string[] Owners(VariableGridWindow window)
		{
			// The first cell of each row is sorted, so the checks do not depend on row order.
			return window.VarDataGrid.Grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).OrderBy(s => s).ToArray();
		}

		private static UserBlock PumpCtl(LibraryFrameWnd frame)
		{
			// Takes the library's first user block; the rename test expects that to be PumpCtl.
			return ((IUserBlockLibrary)frame.LibraryContainer.Libraries.Library("Pumping")).UserBlocks.Cast<UserBlock>().First();
		}

		[Fact]
		public void GlobalVariablesWindowListsTheSampleWithOwnerNames()
		{
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(), "Sample"))
			{
				VariableGridWindow window = ViewGlobalVars(frame);
				Assert.Equal("Global Variables - Sample", window.Text);
				Assert.Equal(new[] { "Library:UserBlock:Variable", "Local Name", "VarDefUsage", "Full Name", "Connection", "Scope", "ConnectionType2", "Global Name Prefix" },
					window.VarDataGrid.Grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
				// Variables with no owner shown appear as UnKnown:UnKnown with the variable name.
				Assert.Equal(new[] { "Pumping:PumpCtl:Running", "Pumping:PumpCtl:Start", "Pumping:ValveCtl:ValveOpen",
					"UnKnown:UnKnown:PumpMode", "UnKnown:UnKnown:PumpSpeed", "UnKnown:UnKnown:ValveDelay" }, Owners(window));
				// While the window is open, the command returns the same window; after Close it is
				// disposed and the next call builds a new one.
				Assert.Same(window, ViewGlobalVars(frame));
				window.Close();
				Assert.True(window.IsDisposed);
				VariableGridWindow second = ViewGlobalVars(frame);
				Assert.NotSame(window, second);
				Assert.Equal(6, Owners(second).Length);
				second.Close();
			}
		}

		/// <summary>
		/// Starts an edit of ValveDelay's GlobalNamePrefix in the window's grid (a dialog reloads its rows).
		/// </summary>
		private static bool EditValveDelay(DataGridView grid)
		{
			// Each row's Tag holds its IVariable. First throws if no row is ValveDelay. BeginEdit
			// returns false for a read-only cell.
			grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => ((IVariable)r.Tag).Name == "ValveDelay").Cells["GlobalNamePrefix"];
			return grid.BeginEdit(false);
		}

		[Fact]
		public void ALockedBlocksVariablesCanBeEditedOnlyWhileItIsUnlocked()
		{
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(), "Sample"))
			{
				frame.Show();
				VariableGridWindow window = ViewGlobalVars(frame);
				DataGridView grid = window.VarDataGrid.Grid;
				Assert.False(EditValveDelay(grid));
				// The password dialog is answered before NavigateTo opens ValveCtl, which unlocks
				// it.
				Sample.Answer(form =>
				{
					form.Controls["m_Password"].Text = "valve";
					Sample.Click(form, "OK");
				});
				frame.NavigateTo(FindTests.At(frame, "Pumping.ValveCtl"));
				Assert.True(EditValveDelay(grid));
				grid.EditingControl.Text = "V";
				grid.EndEdit();
				Assert.Equal("V", ((Variable)grid.CurrentRow.Tag).GlobalNamePrefix);
				// The Yes answer is for the confirmation that RestorePasswordProtection asks for,
				// after which the cell is read-only again.
				Sample.Answer(form => Sample.Click(form, "Yes"));
				Assert.True(frame.CommandRouter.Execute("RestorePasswordProtection"));
				Assert.False(EditValveDelay(grid));
				window.Close();
			}
		}

		private class ForeignVariable : ProgramVariable, IControllerVariable
		{
			/// <summary>
			/// LocalVariable is redeclared with new to return the name string, so the local is
			/// neither a pin nor a program variable.
			/// </summary>
			public new object LocalVariable { get { return this.Name; } }
		}

		[Fact]
		public void VariablesWhoseLocalIsNeitherPinNorProgramVariableAreHidden()
		{
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(), "Sample"))
			{
				ForeignVariable foreign = new ForeignVariable();
				foreign.Name = "Foreign";
				foreign.Scope = Scope.Global;
				PumpCtl(frame).AddSymbol(foreign);
				VariableGridWindow window = ViewGlobalVars(frame);
				// The added global variable does not raise the count above the sample's six.
				Assert.Equal(6, Owners(window).Length);
				Assert.DoesNotContain("UnKnown:UnKnown:Foreign", Owners(window));
				window.Close();
			}
		}

		[Fact]
		public void RenameInADetailGridAndItsUndoRefreshTheWindow()
		{
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(), "Sample"))
			{
				VariableGridWindow window = ViewGlobalVars(frame);
				UserBlock block = PumpCtl(frame);
				// This detail grid is built but never shown. SetValue renames the first symbol,
				// Start, through the grid, and the undo that follows reverts it.
				VariableDataGrid detail = new VariableDataGrid(typeof(IPinVariable), frame.ComponentDoc, null, "PinVariable");
				detail.Items = block.SymbolList;
				detail.SetValue(block.SymbolList.Cast<object>().First(), detail.Columns.First(c => c.PropertyName == "Name"), "StartCmd");
				// The open window shows the new name without being reopened, and again shows the
				// old one after Undo.
				Assert.Contains("Pumping:PumpCtl:StartCmd", Owners(window));
				frame.ComponentDoc.CTS.Undo();
				Assert.Contains("Pumping:PumpCtl:Start", Owners(window));
				Assert.DoesNotContain("Pumping:PumpCtl:StartCmd", Owners(window));
				window.Close();
			}
		}
	}
}

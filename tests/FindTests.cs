/*
 * These tests check the validation log, Find, back and forward history, and bookmarks of a
 * LibraryFrameWnd on the sample workspace. Field reads a private field by reflection, and At and
 * Here convert between paths relative to the library container and full locations. CtrlKey sends a
 * Ctrl shortcut through the frame's ProcessCmdKey while Ctrl is marked as held in Mono's X11
 * keyboard state.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.UI.Sys;
using QuataTro.Util;
using Xunit;

namespace QuataTro.UI.Library.Tests
{
	public class FindTests
	{
		public static T Field<T>(object obj, string name)
		{
			// GetField with NonPublic does not return private fields declared in base classes, so
			// the search climbs the type chain. It gives default(T) if no type has the field. The
			// cast throws if the field holds another type.
			for (System.Type type = obj.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
				if (field != null)
					return (T)field.GetValue(obj);
			}
			return default(T);
		}

		public static Locator At(LibraryFrameWnd frame, string path)
		{
			// Joins the relative path to the container's location with a dot.
			return new Locator(frame.LibraryContainer.Location + "." + path);
		}

		public static string Here(LibraryFrameWnd frame)
		{
			string location = frame.CurrentLocation.Location.ToString();
			// Drops the container's location and the dot after it. Substring throws if the current
			// location is no longer than that prefix.
			return location.Substring(frame.LibraryContainer.Location.ToString().Length + 1);
		}

		[Fact]
		public void ValidateListsThePlantedFaultsAndALineLeadsToItsPlace()
		{
			// The XML is edited as text before loading to plant three faults: a changed
			// connection, a pin renamed to differ from PumpSpeed only by case, and an OR block
			// made XOR.
			string folder = Sample.CopyWorkspace(xml => xml
				.Replace("Connection=\"PumpOn\"", "Connection=\"PumpOff\"")
				.Replace("Name=\"PumpMode\"", "Name=\"pumpspeed\"")
				.Replace("Type=\"OR\"", "Type=\"XOR\""));
			using (LibraryFrameWnd frame = Sample.Open(folder, "Sample"))
			{
				Assert.True(frame.CommandRouter.Execute("LibraryValidate"));
				ErrorContext log = (ErrorContext)frame.ErrorContext;
				// The log starts with one comment entry, followed by the three warnings, so the
				// log list shows four items.
				Assert.Equal(ErrorType.Comment, log.Entries[0].Type);
				Assert.Equal(new[] { "Pumping.PumpCtl.pumpspeed", "Pumping.ValveCtl.OR_1", "Pumping.ValveCtl.OR_1.IN1" },
					log.Entries.Skip(1).Select(e => e.Location.ToString().Substring(frame.LibraryContainer.Location.ToString().Length + 1)));
				Assert.All(log.Entries.Skip(1), e => Assert.Equal(ErrorType.Warning, e.Type));
				Assert.Equal(4, Field<AuxTabs>(frame, "m_AuxTabs").LogList.Items.Count);
				// Entries[3] is the last warning; navigating to it makes its location current.
				Assert.True(frame.NavigateTo(log.Entries[3].Location));
				Assert.Equal("Pumping.ValveCtl.OR_1.IN1", Here(frame));
			}
		}

		[Fact]
		public void FindListsEveryPlaceOfTheNameInOneFinder()
		{
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(), "Sample"))
			{
				Assert.True(frame.CommandRouter.Execute("EditFind"));
				Finder finder = Application.OpenForms.OfType<Finder>().Single();
				// The lowercase "in1" still finds the IN1 pins, so the search ignores case.
				finder.Controls["m_Text"].Text = "in1";
				Sample.Click(finder, "Find");
				frame.CommandRouter.Execute("EditFind");
				// Single() also checks that the second EditFind reused the open Finder. The exact
				// two-item list shows that searching again did not add duplicates.
				Sample.Click(Application.OpenForms.OfType<Finder>().Single(), "Find");
				Assert.Equal(new[] { At(frame, "Pumping.PumpCtl.AND_1.IN1"), At(frame, "Pumping.ValveCtl.OR_1.IN1") },
					Field<AuxTabs>(frame, "m_AuxTabs").FindList.Items.Cast<ILocatable>().Select(i => i.Location));
				finder.Close();
			}
		}

		/// <summary>
		/// Presses Ctrl+key in the frame as the menus' shortcuts take it, Ctrl held in Mono's X11 keyboard state.
		/// </summary>
		private static bool CtrlKey(Form frame, Keys key)
		{
			byte[] held = Field<byte[]>(typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null), "key_state_table");
			// 0x80 in the key's entry marks ControlKey as down.
			held[(int)Keys.ControlKey] = 0x80;
			try
			{
				// An empty Message is enough here. The result is true if a shortcut took the key.
				return (bool)typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frame, new object[] { new Message(), Keys.Control | key });
			}
			finally
			{
				// Ctrl is cleared even if the call throws, so later key handling does not see it
				// held.
				held[(int)Keys.ControlKey] = 0;
			}
		}

		[Fact]
		public void BackAndForwardWalkTheVisitedNodesNewestFirst()
		{
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(), "Sample"))
			{
				// With no history yet there is nothing to go back to.
				Assert.False(frame.CommandRouter.Execute("GoBack"));
				// The tree tells of a selection once it has its window handle, as it has on screen.
				System.IntPtr handle = ((QuataTro.UI.SoftwareTree.SoftwareControl)frame.SoftwareControl).SoftwareTree.Handle;
				foreach (string path in new[] { "Pumping.PumpCtl", "Pumping.PumpCtl.AND_1", "Pumping.FlowCurve" })
					frame.NavigateTo(At(frame, path));
				// The history is newest first: FlowCurve, AND_1, then PumpCtl at index 2.
				Assert.Equal(At(frame, "Pumping.PumpCtl"), ((HistoryItem)frame.HistoryItems[2]).Location);
				Assert.True(frame.CommandRouter.Execute("GoBack"));
				// After GoBack reaches AND_1, Ctrl+F3 goes back once more, to PumpCtl, the oldest
				// entry, so GoBack then fails.
				Assert.True(CtrlKey(frame, Keys.F3));
				Assert.Equal("Pumping.PumpCtl", Here(frame));
				Assert.False(frame.CommandRouter.Execute("GoBack"));
				// Ctrl+F4 goes forward one step, to AND_1.
				Assert.True(CtrlKey(frame, Keys.F4));
				Assert.Equal("Pumping.PumpCtl.AND_1", Here(frame));
				frame.NavigateTo(At(frame, "Pumping.MainProgram"));
				// Navigating from the middle of the history drops the forward entry FlowCurve and
				// puts MainProgram first, so GoForward has nowhere to go.
				Assert.Equal(new[] { "MainProgram", "AND_1", "PumpCtl" },
					frame.HistoryItems.Select(i => ((HistoryItem)i).Location[((HistoryItem)i).Location.Count - 1]));
				Assert.False(frame.CommandRouter.Execute("GoForward"));
			}
		}

		[Fact]
		public void BookmarksLeadToTheNextAndThePreviousOne()
		{
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(), "Sample"))
			{
				// With no bookmarks, NextBookmark is not handled.
				Assert.False(frame.CommandRouter.Execute("NextBookmark"));
				foreach (string path in new[] { "Pumping.PumpCtl", "Pumping.PumpCtl.AND_1", "Pumping.FlowCurve" })
				{
					frame.NavigateTo(At(frame, path));
					frame.CommandRouter.Execute("ToggleBookmark");
				}
				// A second toggle on FlowCurve, still the current node, removes its bookmark and
				// leaves PumpCtl and AND_1.
				frame.CommandRouter.Execute("ToggleBookmark");
				frame.NavigateTo(At(frame, "Pumping.MainProgram"));
				Assert.True(frame.CommandRouter.Execute("NextBookmark"));
				Assert.Equal("Pumping.PumpCtl", Here(frame));
				frame.CommandRouter.Execute("NextBookmark");
				Assert.Equal("Pumping.PumpCtl.AND_1", Here(frame));
				frame.CommandRouter.Execute("NextBookmark");
				// After AND_1 the next bookmark wraps round to PumpCtl. Previous from there wraps
				// the other way, to AND_1.
				Assert.Equal("Pumping.PumpCtl", Here(frame));
				Assert.True(frame.CommandRouter.Execute("PreviousBookmark"));
				Assert.Equal("Pumping.PumpCtl.AND_1", Here(frame));
			}
		}
	}
}

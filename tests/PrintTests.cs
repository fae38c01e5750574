// Tests of File > Print: the sections, contents and sheets of the printout, protected blocks, the footer.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuataTro.Automation;
using QuataTro.UI.SoftwareTree;
using QuataTro.Util.Printing;
using Xunit;

namespace QuataTro.UI.Library.Tests
{
	/// <summary>
	/// Each test opens its own copy of the sample workspace, so a password unlocked in one test
	/// cannot change the printout of another.
	/// </summary>
	public class PrintTests
	{
		/// <summary>
		/// Runs File > Print and gives the manager of the print dialog that it shows.
		/// </summary>
		private static PrintManager Print(LibraryFrameWnd frame)
		{
			PrintManager manager = null;
			// Answer must be armed before Execute, because the print dialog is modal and Execute
			// blocks until the timer's action closes it; the manager is taken from the form before
			// closing, and it stays null if no modal window appeared.
			Sample.Answer(form => { manager = ((PrintGenericDialog)form).Manager; form.Close(); });
			frame.CommandRouter.Execute("FilePrint");
			return manager;
		}

		private static string[] Contents(PrintManager manager)
		{
			// Each entry becomes its heading prefixed by one '>' per level, so a block at level 1
			// under a library at level 0 reads ">PumpCtl".
			return manager.TOC.Entries.Cast<PrintTableOfContents.Entry>().Select(e => new string('>', e.Level) + e.Heading).ToArray();
		}

		[Fact]
		public void TwoSelectedUserBlocksGiveTwoSectionsAndTheirContents()
		{
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(), "Sample"))
			{
				SoftwareTreeControl tree = ((SoftwareControl)frame.SoftwareControl).SoftwareTree;
				// Nodes[1] must be the node whose first two children are PumpCtl and ValveCtl, as
				// the section titles asserted below confirm.
				tree.SetSelected(tree.Nodes[1].Nodes[0], true);
				tree.SetSelected(tree.Nodes[1].Nodes[1], true);
				PrintManager manager = Print(frame);
				PrintSection[] sections = manager.Sections.Cast<PrintSection>().ToArray();
				// Each selected block gets its own section with code L, and a contents section
				// with code TC follows them.
				Assert.Equal(new[] { "L PumpCtl", "L ValveCtl", "TC Table of Contents" }, sections.Select(s => s.Code + " " + s.Title));
				Assert.Equal(new[] { "PumpCtl", "ValveCtl" }, Contents(manager));
				// PumpCtl's diagram sheet; the password-protected ValveCtl gets none.
				Assert.Equal(new[] { 1, 0, 2 }, sections.Select(s => s.Pages.Cast<PrintPage>().Sum(p => p.Panels.Count)));
				// Panels[1] of the contents page is the table: Data[0] holds the block names and
				// Data[2] their four-digit, zero-padded sheet numbers.
				PrintHelperSimpleTable toc = (PrintHelperSimpleTable)((PrintPage)sections[2].Pages[0]).Panels[1];
				Assert.Equal(new object[] { "PumpCtl", "ValveCtl" }, toc.Data[0].ToArray());
				Assert.Equal(new object[] { "0001", "0002" }, toc.Data[2].ToArray());
			}
		}

		[Fact]
		public void WithNothingSelectedTheLibraryIsOneSectionWithoutContentsAndItsProtectedBlockIsLeftOut()
		{
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(), "Sample"))
			{
				PrintManager manager = Print(frame);
				PrintSection section = (PrintSection)Assert.Single(manager.Sections);
				Assert.Equal("Pumping", section.Title);
				Assert.Equal(new[] { "Library: Pumping", ">PumpCtl" }, Contents(manager));
				Assert.Equal(2, section.Pages.Count);

				IUserBlockLibrary pumping = (IUserBlockLibrary)frame.LibraryContainer.Libraries.Library("Pumping");
				// This relies on the last user block of Pumping being the password-protected one.
				IUserBlock valve = pumping.UserBlocks.Cast<IUserBlock>().Last();
				// Answering the password prompt with the block's password grants Read access; the
				// next printout then lists ValveCtl and has a third page.
				Sample.Answer(form => { form.Controls["m_Password"].Text = "valve"; Sample.Click(form, "OK"); });
				Assert.True(valve.Protection.CanAccess(AccessRight.Read, true));
				manager = Print(frame);
				Assert.Equal(new[] { "Library: Pumping", ">PumpCtl", ">ValveCtl" }, Contents(manager));
				Assert.Equal(3, ((PrintSection)manager.Sections[0]).Pages.Count);
			}
		}

		[Fact]
		public void TheFooterGivesEachSheetAndTheNextButOnTheLast()
		{
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(), "Sample"))
			using (PrintGenericDialog dialog = new PrintGenericDialog())
			{
				// The printer is wired to a dialog directly, so the footer can be watched; the
				// recorder is subscribed after OnUpdateFooterContent, and delegates run in
				// subscription order, so it reads the footer the printer has just filled.
				LibraryPrinter printer = new LibraryPrinter(frame.LibraryContainer, new ArrayList { frame.LibraryContainer.Libraries });
				dialog.BuildPrintoutContent += printer.print_BuildPrintoutContent;
				dialog.UpdateFooter += printer.OnUpdateFooterContent;
				List<string> footers = new List<string>();
				dialog.UpdateFooter += delegate
				{
					PrintFooter f = dialog.Footer;
					footers.Add(string.Join("|", f.Sheet, f.Continued, f.Customer, f.Site));
				};
				dialog.BuildPrintout();
				// Two sheets give two footers: sheet 0001 names 0002 as its continuation, and the
				// last sheet leaves Continued empty.
				Assert.Equal(new[] { "0001|0002|Acme Water|North Plant", "0002||Acme Water|North Plant" }, footers);
			}
		}
	}
}

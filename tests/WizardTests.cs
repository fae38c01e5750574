/*
 * Runs the new-library wizard through CreateNewComponent, with Sample.Answer driving the wizard
 * while that call blocks. The steps work the pages through controls found by name and save what
 * they see in locals. The test asserts on those locals only after the call returns, then checks
 * the folder, the Library.xml and the workspace's names. The created container must open in a
 * frame, and a cancelled wizard must leave nothing behind.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using QuataTro.Automation;
using QuataTro.Host;
using QuataTro.Util;
using Xunit;

namespace QuataTro.UI.Library.Tests
{
	public class WizardTests
	{
		static ILibraryContainer Run(HostWorkspace workspace, Action<Wizard> steps)
		{
			Sample.Answer(form => steps((Wizard)form));
			// Returns null when the wizard is cancelled, as the other tests assert.
			return LibraryComponentProxy.CreateNewComponent(workspace);
		}

		static void Fill(Form wizard, string name)
		{
			// Find with true searches every descendant, and [0] requires the control to exist.
			wizard.Controls.Find("textBoxName", true)[0].Text = name;
			((ComboBox)wizard.Controls.Find("m_TypeComboBox", true)[0]).SelectedItem = "ctPhysical";
		}

		[Fact]
		public void TheWizardCreatesAContainerThatOpens()
		{
			string folder = Sample.CopyWorkspace();
			// The start values are the opposite of the expected ones, so the asserts fail if the
			// steps never ran.
			bool nextAtStart = true, nextAfterFill = false;
			string version = null, ticked = null;
			ILibraryContainer created = Run(new HostWorkspace(folder), w =>
			{
				nextAtStart = w.NextOrFinishButton.Enabled;
				Fill(w, "Pumps");
				nextAfterFill = w.NextOrFinishButton.Enabled;
				Sample.Click(w, "Next >");
				version = w.Controls.Find("comboBoxVersion", true)[0].Text;
				// ticked starts null, and adding a string to null gives that string, so one ticked
				// item yields exactly its text.
				foreach (ListViewItem item in ((ListView)w.Controls.Find("m_OptionalLibrariesList", true)[0]).CheckedItems)
					ticked += item.Text;
				Sample.Click(w, "Finish");
			});
			Assert.False(nextAtStart);
			Assert.True(nextAfterFill);
			Assert.Equal("2.0", version);
			Assert.Equal("MathBlocks\\MathBlocks.xml", ticked);
			Assert.Equal("Pumps", created.Name);
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(folder, "Pumps", "Library.xml"));
			Assert.Equal("ctPhysical", doc.DocumentElement.GetAttribute("Type"));
			Assert.Equal("MarkVIe", doc.DocumentElement.GetAttribute("Application"));
			Assert.Equal("2.0", doc.DocumentElement.GetAttribute("Version"));
			XmlNodeList references = doc.SelectNodes("/LibraryContainer/Reference/@Path");
			Assert.Equal(2, references.Count);
			// Separators are normalised because the saved paths may use backslashes.
			Assert.EndsWith("2.0/StdBlocks/StdBlocks.xml", references[0].Value.Replace('\\', '/'));
			Assert.EndsWith("2.0/MathBlocks/MathBlocks.xml", references[1].Value.Replace('\\', '/'));
			using (LibraryFrameWnd frame = Sample.Open(folder, "Pumps"))
				Assert.Equal(2, frame.LibraryContainer.Libraries.Count);
		}

		[Fact]
		public void BackFreesTheNameAndCancelOnPage2LeavesNothing()
		{
			HostWorkspace workspace = new HostWorkspace(Sample.CopyWorkspace());
			HostSystem sys = (HostSystem)workspace.Sys;
			bool heldOnPage2 = false, heldAfterBack = true;
			ILibraryContainer created = Run(workspace, w =>
			{
				Fill(w, "Pumps");
				Sample.Click(w, "Next >");
				// Reaching page 2 must reserve the name, and Back must release it.
				heldOnPage2 = sys.Exists("Pumps");
				Sample.Click(w, "< Back");
				heldAfterBack = sys.Exists("Pumps");
				// If Back freed the name, Next reserves it again, so the Cancel on page 2 must
				// clear it.
				if (!heldAfterBack)
					Sample.Click(w, "Next >");
				Sample.Click(w, "Cancel");
			});
			Assert.Null(created);
			Assert.True(heldOnPage2);
			Assert.False(heldAfterBack);
			Assert.False(sys.Exists("Pumps"));
			Assert.False(Directory.Exists(Path.Combine(sys.WorkingDirectory, "Pumps")));
		}

		[Fact]
		public void ANameInUseShowsTheErrorAndStaysOnPage1()
		{
			string folder = Sample.CopyWorkspace();
			// A user file in an existing Keep folder makes the name taken, and the file must
			// survive the attempt.
			string kept = Path.Combine(folder, "Keep", "notes.txt");
			Directory.CreateDirectory(Path.GetDirectoryName(kept));
			File.WriteAllText(kept, "the user's");
			string caption = null;
			WizardPage page = null;
			ILibraryContainer created = Run(new HostWorkspace(folder), w =>
			{
				Fill(w, "Keep");
				// Sample.Answer would match the wizard itself, which is modal and visible, so this
				// timer looks for any other visible form.
				Timer timer = new Timer { Interval = 50 };
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms)
					{
						if (form != w && form.Visible)
						{
							timer.Dispose();
							caption = form.Text;
							Sample.Click(form, "OK");
							return;
						}
					}
				};
				timer.Start();
				// Next blocks while the error box is shown; once the timer answers it, the page
				// still shown is read.
				Sample.Click(w, "Next >");
				page = w.CurrentPage;
				Sample.Click(w, "Cancel");
			});
			Assert.Equal(GlobalResources.Error, caption);
			Assert.IsType<Page1>(page);
			Assert.Null(created);
			Assert.True(File.Exists(kept));
		}
	}
}

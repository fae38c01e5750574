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
			return LibraryComponentProxy.CreateNewComponent(workspace);
		}

		static void Fill(Form wizard, string name)
		{
			((ComboBox)wizard.Controls.Find("m_TypeComboBox", true)[0]).SelectedItem = "cFunctionLibrary";
			wizard.Controls.Find("textBoxName", true)[0].Text = name;
		}

		[Fact]
		public void TheWizardCreatesAContainerThatOpens()
		{
			string folder = Sample.CopyWorkspace();
			bool nextAtStart = true;
			ILibraryContainer created = Run(new HostWorkspace(folder), w =>
			{
				nextAtStart = w.NextOrFinishButton.Enabled;
				Fill(w, "Pumps");
				Sample.Click(w, "Next >");
				Sample.Click(w, "Finish");
			});
			Assert.False(nextAtStart);
			Assert.Equal("Pumps", created.Name);
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(folder, "Pumps", "Library.xml"));
			Assert.Equal("Pumps", doc.DocumentElement.GetAttribute("Name"));
			Assert.Equal("cFunctionLibrary", doc.DocumentElement.GetAttribute("Type"));
			using (LibraryFrameWnd frame = Sample.Open(folder, "Pumps"))
				Assert.Equal(ComponentType.cFunctionLibrary, frame.LibraryContainer.LibraryType);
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
				heldOnPage2 = sys.Exists("Pumps");
				Sample.Click(w, "< Back");
				heldAfterBack = sys.Exists("Pumps");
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
			string caption = null;
			WizardPage page = null;
			ILibraryContainer created = Run(new HostWorkspace(folder), w =>
			{
				Fill(w, "Sample");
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
				Sample.Click(w, "Next >");
				page = w.CurrentPage;
				Sample.Click(w, "Cancel");
			});
			Assert.Equal(GlobalResources.Error, caption);
			Assert.IsType<Page1>(page);
			Assert.Null(created);
			Assert.True(File.Exists(Path.Combine(folder, "Sample", "Library.xml")));
		}
	}
}

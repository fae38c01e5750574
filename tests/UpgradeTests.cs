/*
 * Exercises the library upgrade wizard and the offer to upgrade a library whose version is not
 * installed. After each step, the tests check the product versions of the container and its
 * libraries and the document's modified state. Tests that need their own install tree point
 * QUATATRO_INSTALL_ROOT at a temporary folder. Dispose clears that variable after each test.
 */
using System;
using System.IO;
using QuataTro.Automation;
using QuataTro.Host;
using QuataTro.Util;
using Xunit;

namespace QuataTro.UI.Library.Tests
{
	public class UpgradeTests : IDisposable
	{
		public void Dispose()
		{
			// xUnit disposes the instance after each test, so the root set by NewInstall never
			// carries into the next test.
			Environment.SetEnvironmentVariable("QUATATRO_INSTALL_ROOT", null);
		}

		/// <summary>
		/// A new install tree (a copy of the sample's when asked) that the program then uses.
		/// </summary>
		private static string NewInstall(bool copySample)
		{
			string root = Path.Combine(Path.GetTempPath(), "in-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(root);
			if (copySample)
				Sample.Copy(Path.Combine(Sample.SampleDirectory, "install"), root);
			// The variable is set only after the copy, so the tree is complete before the program
			// reads it.
			Environment.SetEnvironmentVariable("QUATATRO_INSTALL_ROOT", root);
			return root;
		}

		/// <summary>
		/// Clicks Next on the intro page, records the page it reaches and clicks Finish; when next
		/// is given, it is armed before Finish so it answers the window that Finish opens. The
		/// result is null if no wizard appeared.
		/// </summary>
		private static string RunWizard(LibraryFrameWnd frame, Action<System.Windows.Forms.Form> next = null)
		{
			string page = null;
			Sample.Answer(form =>
			{
				Sample.Click(form, "Next >");
				page = ((Wizard)form).CurrentPage.Name;
				if (next != null)
					Sample.Answer(next);
				Sample.Click(form, "Finish");
			});
			frame.CommandRouter.Execute("FileUpgrade");
			return page;
		}

		[Fact]
		public void UpgradeToTwoReReferencesTheLibraries()
		{
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(), "Sample"))
			{
				// The sample is at 1.0 with 2.0 installed, so Next leads to version selection;
				// Finish moves the container and StdBlocks to 2.0, logs the replacement and marks
				// the document modified.
				Assert.Equal("SelectNewerVersionPage", RunWizard(frame));
				FunctionLibrary std = (FunctionLibrary)frame.LibraryContainer.Libraries.Library("StdBlocks");
				Assert.Equal("2.0", frame.LibraryContainer.ProductVersion);
				Assert.Equal("2.0", std.ProductVersion);
				Assert.Contains(((ErrorContext)frame.ErrorContext).Entries, e => e.Location.Count == 3 && e.Message.Contains("StdBlocks 1.0 replaced by 2.0"));
				Assert.True(frame.ComponentDoc.CTS.IsDirty());
			}
		}

		[Fact]
		public void WithNoNewerVersionFinishChangesNothing()
		{
			// Raising every "1.0" in the file to "2.0" leaves no newer version installed.
			using (LibraryFrameWnd frame = Sample.Open(Sample.CopyWorkspace(xml => xml.Replace("1.0", "2.0")), "Sample"))
			{
				Assert.Equal("NoNewerVersionsPage", RunWizard(frame));
				Assert.Equal("2.0", frame.LibraryContainer.ProductVersion);
				Assert.False(frame.ComponentDoc.CTS.IsDirty());
			}
		}

		[Fact]
		public void VersionsCompareByTheirNumbers()
		{
			string root = NewInstall(false);
			// Compared as text, "10.0" sorts below "9.0": from 10.0 the wizard would still offer
			// 9.0 and 9.5, and from 9.0 it would pick 9.5 as highest; the expected pages and the
			// 10.0 choice need numeric order.
			foreach (string v in new[] { "9.0", "9.5", "10.0" })
			{
				Directory.CreateDirectory(Path.Combine(root, "MarkVIe", v));
				File.WriteAllText(Path.Combine(root, "MarkVIe", v, "Product.xml"), "<Product />");
			}
			LibraryContainer container = new LibraryContainer(new HostSystem(root), "L");
			container.LibraryType = ComponentType.ctPhysical;
			container.Application = "MarkVIe";
			foreach (string[] c in new[] { new[] { "9.0", "SelectNewerVersionPage" }, new[] { "10.0", "NoNewerVersionsPage" } })
			{
				container.ProductVersion = c[0];
				// A new wizard and intro page for each case, so nothing from the previous version
				// carries over.
				Assert.Equal(c[1], new LibraryUpgradeWizardIntroPage(new LibraryUpgradeWizard(container)).NextPageName);
			}
			container.ProductVersion = "9.0";
			LibraryUpgradeWizard wizard = new LibraryUpgradeWizard(container);
			using (LibraryUpgradeWizardSelectNewerVersionPage page = new LibraryUpgradeWizardSelectNewerVersionPage(wizard))
			{
				// CreateControl builds the page and its controls without showing it, so OnNextPage
				// can read the default choice, which must be 10.0.
				page.CreateControl();
				page.OnNextPage();
				Assert.Equal("10.0", wizard.UpgradeVersion);
			}
		}

		[Fact]
		public void UpgradeReferencesTheChosenExternalVersion()
		{
			string root = NewInstall(true);
			foreach (string v in new[] { "1.0", "2.0" })
			{
				// Each Ext version is placed under the product version of the same number.
				string dir = Path.Combine(root, "MarkVIe", v, "External", "Ext", v);
				Directory.CreateDirectory(dir);
				File.WriteAllText(Path.Combine(dir, "Ext.xml"), "<FunctionLibrary Version=\"" + v + "\" />");
			}
			string ws = Sample.CopyWorkspace(xml => xml.Replace("<UserBlockLibrary ", "<Reference Path=\"MarkVIe/1.0/External/Ext/1.0/Ext.xml\" /><UserBlockLibrary "));
			using (LibraryFrameWnd frame = Sample.Open(ws, "Sample"))
			{
				// Finish opens one more window, which is answered with OK; Ext must then be
				// re-referenced at 2.0.
				RunWizard(frame, box => Sample.Click(box, "OK"));
				Assert.Equal("2.0", ((FunctionLibrary)frame.LibraryContainer.Libraries.Library("Ext")).ProductVersion);
			}
		}

		[Fact]
		public void VersionNotInstalledOffersTheUpgradeOnOpen()
		{
			// 0.5 is not in the install, so loading throws; the cause sits two exceptions down and
			// carries the type, version and application joined by '|'.
			string ws = Sample.CopyWorkspace(xml => xml.Replace("Version=\"1.0\"", "Version=\"0.5\""));
			GEException ex = Assert.Throws<GEException>(() => Sample.Proxy(new HostWorkspace(ws), "Sample").LoadComponent(new ErrorContext(), null));
			GEException inner = (GEException)ex.InnerException.InnerException;
			Assert.Equal(ExceptionResources.ProductVersionNotInstalled, inner.ExceptionBaseText);
			Assert.Equal("ctPhysical|0.5|MarkVIe", inner.UserData);

			// Cancel on the offer means no frame is opened; OK opens it upgraded to 2.0 and marked
			// modified.
			Sample.Answer(form => Sample.Click(form, "Cancel"));
			Assert.Null(Sample.Open(ws, "Sample"));
			Sample.Answer(form => Sample.Click(form, "OK"));
			using (LibraryFrameWnd frame = Sample.Open(ws, "Sample"))
			{
				Assert.Equal("2.0", frame.LibraryContainer.ProductVersion);
				Assert.Equal("2.0", ((FunctionLibrary)frame.LibraryContainer.Libraries.Library("StdBlocks")).ProductVersion);
				Assert.True(frame.ComponentDoc.CTS.IsDirty());
			}
		}
	}
}

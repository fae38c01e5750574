using System;
using System.IO;
using System.Linq;
using QuataTro.Automation;
using QuataTro.Host;
using QuataTro.Util;
using Xunit;

namespace QuataTro.UI.Library.Tests
{
	public class UpgradeTests
	{
		private static string SetVersion(string from, string to)
		{
			string ws = Sample.CopyWorkspace();
			string file = Path.Combine(ws, "Sample", "Library.xml");
			File.WriteAllText(file, File.ReadAllText(file).Replace(from, to));
			return ws;
		}

		private static string RunWizard(LibraryFrameWnd frame)
		{
			string page = null;
			Sample.Answer(form =>
			{
				Sample.Click(form, "Next >");
				page = ((Wizard)form).CurrentPage.Name;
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
			using (LibraryFrameWnd frame = Sample.Open(SetVersion("1.0", "2.0"), "Sample"))
			{
				Assert.Equal("NoNewerVersionsPage", RunWizard(frame));
				Assert.Equal("2.0", frame.LibraryContainer.ProductVersion);
				Assert.False(frame.ComponentDoc.CTS.IsDirty());
			}
		}

		[Fact]
		public void VersionsCompareAsOrdinalStrings()
		{
			string root = Path.Combine(Path.GetTempPath(), "in-" + Guid.NewGuid().ToString("N"));
			foreach (string v in new[] { "9.0", "10.0" })
			{
				Directory.CreateDirectory(Path.Combine(root, "MarkVIe", v));
				File.WriteAllText(Path.Combine(root, "MarkVIe", v, "Product.xml"), "<Product />");
			}
			Environment.SetEnvironmentVariable("QUATATRO_INSTALL_ROOT", root);
			try
			{
				LibraryContainer container = new LibraryContainer(new HostSystem(root), "L");
				container.LibraryType = ComponentType.ctPhysical;
				container.Application = "MarkVIe";
				foreach (string[] c in new[] { new[] { "9.0", "NoNewerVersionsPage" }, new[] { "10.0", "SelectNewerVersionPage" } })
				{
					container.ProductVersion = c[0];
					Assert.Equal(c[1], new LibraryUpgradeWizardIntroPage(new LibraryUpgradeWizard(container)).NextPageName);
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("QUATATRO_INSTALL_ROOT", null);
			}
		}

		[Fact]
		public void VersionNotInstalledOffersTheUpgradeOnOpen()
		{
			string ws = SetVersion("Version=\"1.0\"", "Version=\"0.5\"");
			GEException ex = Assert.Throws<GEException>(() => Sample.Proxy(new HostWorkspace(ws), "Sample").LoadComponent(new ErrorContext(), null));
			GEException inner = (GEException)ex.InnerException.InnerException;
			Assert.Equal(ExceptionResources.ProductVersionNotInstalled, inner.ExceptionBaseText);
			Assert.Equal("ctPhysical|0.5|MarkVIe", inner.UserData);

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

// Test helpers: a fresh copy of the sample workspace for each test, and the host's way of opening a library.
using System;
using System.IO;
using System.Windows.Forms;
using QuataTro.Host;
using QuataTro.UI.Library;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuataTro.UI.Library.Tests
{
	public static class Sample
	{
		public static string SampleDirectory
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample"); }
		}

		/// <summary>
		/// A new folder holding a copy of the sample workspace.
		/// </summary>
		public static string CopyWorkspace()
		{
			string target = Path.Combine(Path.GetTempPath(), "ws-" + Guid.NewGuid().ToString("N"));
			Copy(Path.Combine(SampleDirectory, "workspace"), target);
			return target;
		}

		/// <summary>
		/// A copy of the sample workspace whose Sample/Library.xml has the edit applied.
		/// </summary>
		public static string CopyWorkspace(Func<string, string> edit)
		{
			string folder = CopyWorkspace();
			string file = Path.Combine(Path.Combine(folder, "Sample"), "Library.xml");
			File.WriteAllText(file, edit(File.ReadAllText(file)));
			return folder;
		}

		public static void Copy(string source, string target)
		{
			Directory.CreateDirectory(target);
			foreach (string file in Directory.GetFiles(source))
				File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
			foreach (string dir in Directory.GetDirectories(source))
				Copy(dir, Path.Combine(target, Path.GetFileName(dir)));
		}

		public static LibraryComponentProxy Proxy(HostWorkspace workspace, string name)
		{
			LibraryComponentProxy proxy = new LibraryComponentProxy();
			workspace.AddComponent(proxy);
			proxy.Initialize(((HostSystem)workspace.Sys).GetLibraryInfo(name));
			return proxy;
		}

		/// <summary>
		/// Opens the library of a workspace folder as the host does; the frame is not shown.
		/// </summary>
		public static LibraryFrameWnd Open(string folder, string name)
		{
			HostWorkspace workspace = new HostWorkspace(folder);
			return (LibraryFrameWnd)Proxy(workspace, name).CreateViewer(null);
		}

		/// <summary>
		/// Runs the action on the next modal window (dialog or message box) that opens.
		/// </summary>
		public static void Answer(Action<Form> action)
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.Modal && form.Visible)
					{
						timer.Dispose();
						action(form);
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>
		/// Clicks the button of the window whose text, without its mnemonic, is the given one.
		/// </summary>
		public static void Click(Control parent, string text)
		{
			foreach (Control control in parent.Controls)
			{
				if (control is Button && control.Text.Replace("&", "") == text)
				{
					((Button)control).PerformClick();
					return;
				}
				Click(control, text);
			}
		}
	}
}

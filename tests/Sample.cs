// Test helpers: a fresh copy of the sample workspace for each test, and the host's way of opening a library.
using System;
using System.IO;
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
	}
}

// The host's part: a workspace over a folder, and the calls that the host program makes on the plug-in's proxy.
//   LibraryHost new <workspace folder>
//   LibraryHost open <workspace folder> <library name>
//   LibraryHost properties <workspace folder> <library name>
using System;
using System.Drawing;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.DocumentView;
using QuataTro.Host;
using QuataTro.UI.Library;
using QuataTro.Util;

namespace LibraryHost
{
	static class Program
	{
		/// <summary>
		/// Windows Forms windows and the PropertyGrid run on this thread, so it must be a
		/// single-threaded apartment.
		/// </summary>
		[STAThread]
		static int Main(string[] args)
		{
			// 'new' needs only the workspace folder, while the other commands also need a library
			// name; so 'open ws' prints the usage text and exits with 2.
			if (args.Length < 2 || (args[0] != "new" && args.Length < 3))
			{
				Console.Error.WriteLine("usage: LibraryHost new <workspace folder> | open|properties <workspace folder> <library name>");
				return 2;
			}
			// The workspace is built outside the try, so a failure here is not reported by the
			// handler below.
			HostWorkspace workspace = new HostWorkspace(args[1]);
			try
			{
				if (args[0] == "new")
				{
					ILibraryContainer container = LibraryComponentProxy.CreateNewComponent(workspace);
					// A null container means nothing was created; the exit code is 0 either way.
					Console.WriteLine(container != null ? "Created " + container.Name : "Cancelled");
					return 0;
				}
				LibraryComponentProxy proxy = new LibraryComponentProxy();
				workspace.AddComponent(proxy);
				// The cast to HostSystem throws if the workspace's system is of another type, and
				// the catch then exits with 1.
				proxy.Initialize(((HostSystem)workspace.Sys).GetLibraryInfo(args[2]));
				if (args[0] == "open")
				{
					Form frame = proxy.CreateViewer(null) as Form;
					// If the viewer is null or is not a Form, it cannot be run as a window, so the
					// program exits with 1.
					if (frame == null)
						return 1;
					workspace.AddView(proxy, (IView)frame);
					Application.Run(frame);
					return 0;
				}
				if (args[0] == "properties")
				{
					Console.WriteLine("{0} ({1}, {2}) at {3}: {4}, library container: {5}", proxy.GetName(), proxy.ComponentTypeName,
						proxy.LibraryTypeName, proxy.Location, proxy.ComponentFilePath, proxy.IsLibraryContainer);
					Form form = new Form();
					form.Text = proxy.ComponentTypeName + " " + proxy.GetName();
					form.Icon = Icon.FromHandle(proxy.GetBitmap().GetHicon());
					PropertyGrid grid = new PropertyGrid();
					grid.Dock = DockStyle.Fill;
					grid.SelectedObject = proxy.Properties;
					form.Controls.Add(grid);
					Application.Run(form);
					return 0;
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				ExceptionMessageBox.Show(e);
				return 1;
			}
			// This is reached only for a command other than new, open and properties.
			Console.Error.WriteLine("unknown command " + args[0]);
			return 2;
		}
	}
}

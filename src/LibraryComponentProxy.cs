/*
 * Wraps a library container component for the workspace. It casts the component to
 * ILibContainerInfo and from it supplies the name, a display label for the type, the icon,
 * location, file path and a property grid proxy. It opens the component in a LibraryFrameWnd and
 * loads it through Sys.OpenLibrary, wrapping any failure in a GEException. When a rename must
 * close views, it scans the workspace for devices whose DeviceType equals this library's type and
 * asks the user before closing their open views.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuataTro.Util;
using QuataTro.Automation;
using QuataTro.DocumentView;
using QuataTro.InternalInterfaces;
using QuataTro.CommonInterfaces;
using QuataTro.UI.Automation;
using QuataTro.UI.Controller;
using QuataTro.UI.Sys;

namespace QuataTro.UI.Library
{
	/// <summary>
	/// Summary description for LibraryComponentProxy.
	/// </summary>
	public class LibraryComponentProxy : ComponentProxy
	{
		 
		public override void Initialize(object component)
		{
			// The cast throws if the component is not an ILibContainerInfo. The value is stored
			// through the Library setter into the base Component.
			this.Library = (ILibContainerInfo)component;
		}

		public ILibContainerInfo Library
		{
			// The as cast yields null if Component was later set to something other than an
			// ILibContainerInfo.
			get {return this.Component as ILibContainerInfo;}
			set {this.Component = value;}
		}

		public override string GetName()
		{
			return this.Library.Name;
		}

		public QuataTro.Automation.ComponentType LibraryType
		{
			get {return this.Library.LibType;}
		}

		public string LibraryTypeName
		{
			get
			{
				// Only these three types get spaced display names. Any other value falls back to
				// its enum identifier through ToString.
				switch(this.LibraryType)
				{
					case QuataTro.Automation.ComponentType.MarkVI:
						return "Mark VI";
					case QuataTro.Automation.ComponentType.MarkVIe:
						return "Mark VIe";
					case QuataTro.Automation.ComponentType.MarkVIeS:
						return "Mark VIeS";
				}

				return this.LibraryType.ToString();
			}
		}

		public override Bitmap GetBitmap()
		{
			return LibraryComponentUIResources.LibraryComponentBitmap16x16;
		}

		public override IComponentFrameWnd CreateViewer(Form parentForm)
		{
			LibraryFrameWnd wnd = new LibraryFrameWnd();
			
			try
			{
				// A false result disposes the window and returns null, so callers must handle a
				// null viewer. On an exception the window is disposed before rethrowing.
				if(!wnd.InitializeView(parentForm, this.Workspace, this))
				{
					wnd.Dispose();
					return null;
				}
			}
			catch
			{
				wnd.Dispose();
				throw;
			}

			return wnd;
		}

		public override bool IsLibraryContainer
		{
			get {return true;}
		}

	    public static ILibraryContainer CreateNewComponent(IWorkspace workspace)
	    {
			// The using block disposes the wizard on every path. The new container is returned
			// only when the dialog ends with OK; Cancel or any other result gives null.
			using(LibraryComponentWizard dlg = new LibraryComponentWizard(workspace))
			{
				if(dlg.ShowDialog() == DialogResult.OK)
					return dlg.LibraryContainer;

				return null;
			}
		}

		public override PropGridDataObjectProxy Properties
		{
			get
			{
				// A new proxy is built on every read of this property, each wired to
				// SelectPropertyEditor.
				PropGridDataObjectProxy proxy = new PropGridDataObjectProxy
					(this, LibraryComponentUIResources.ResourceManager, this.Workspace, this.GetType());
				proxy.EditorHandler = new PropertyEditorCreateHandler(this.SelectPropertyEditor);
				return proxy;
			}
		}

		public object SelectPropertyEditor(object[] dataObjects, string propertyName)
		{
			// Returns null for every property name.
			return null;
		}

		public override ISystemComponent LoadComponent(IErrorContext errorContext, object refer)
		{
			ISystemComponent component = null;
			try
			{
				// Opens the library by this proxy's Name. Any exception is rewrapped with
				// FailedToOpenComponent and the name, with the original kept as the inner
				// exception.
				component = this.Sys.OpenLibrary(this.Name, errorContext, refer);
			}
			catch(Exception e)
			{
				throw new GEException(ExceptionResources.FailedToOpenComponent, e, this.Name);
			}
			return component;
		}

		public override QuataTro.Automation.Locator Location
		{
			get {return this.Library.Location;}
		}

		
 		public override bool CanRename(bool closeViews, string newName)
		{
			// A veto from the base class ends the check before any device is looked at.
			if(!base.CanRename (closeViews, newName))
				return false;

			if(closeViews)
			{
				//Check if library is used in any other devices in this workspace
				foreach(object componentObject in this.Workspace.Components)
				{
					ComponentProxy componentProxy = componentObject as ComponentProxy;
					if(componentProxy != null && componentProxy.IsDevice)
					{
						IDeviceInfo deviceInfo = componentProxy.Component as IDeviceInfo;
						if(deviceInfo != null)
						{
							//Check that the device type is the same as the libarary type
							if(this.LibraryType == deviceInfo.DeviceType)
							{
								//device uses this library,  check if the device has an open view
								IView view = this.Workspace.FindView(componentProxy);
								if(view != null)
								{
									//Ask the user if it is ok to close it
									DialogResult result = MessageBox.Show(LibraryComponentUIResources.ConfirmCloseViews, "", MessageBoxButtons.YesNo);
									if(result == DialogResult.Yes)
									{
										//Close this and all other library viewers in this workspace
										while(view != null)
										{
											// FindView returns one view at a time, so the loop
											// closes views until none remain for this device.
											view.Close();
											view = this.Workspace.FindView(componentProxy);
										}
									}
									else
										return false;
								}
							}
						}
					}
				}
			}

			// Reached when closeViews is false, with no device check at all, or when every
			// matching view was closed.
			return true;

		}

		
		public override string ComponentFilePath
		{
			get
			{
				if(this.Sys == null || this.Name == null)
					return null;

				// For example, a working directory C:\W and library name Lib1 give
				// C:\W\Lib1\Library.xml.
				string path = System.IO.Path.Combine(this.Sys.WorkingDirectory, this.Library.Name);
				path = System.IO.Path.Combine(path, "Library.xml");
				return path;
			}
		}

		public override string ComponentTypeName
		{
			get { return Util.GlobalResources.Library; }
		}
	}
}

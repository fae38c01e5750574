// Stand-in for the host program's system and workspace: the library containers of a workspace folder (one
// folder each, holding Library.xml), the component descriptors of the install tree, the open views.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using QuataTro.Automation;
using QuataTro.CommonInterfaces;
using QuataTro.Config.ProductDef;
using QuataTro.DocumentView;
using QuataTro.UI.Sys;
using QuataTro.Util;

namespace QuataTro.Host
{
	/// <summary>
	/// What the system knows of a library container without opening it.
	/// </summary>
	public class LibContainerInfo : ILibContainerInfo
	{
		private string m_Name;
		private ComponentType m_LibType;
		private Locator m_Location;

		public LibContainerInfo(string name, ComponentType libType, Locator location)
		{
			m_Name = name;
			m_LibType = libType;
			m_Location = location;
		}

		public string Name { get { return m_Name; } }
		public ComponentType LibType { get { return m_LibType; } }
		public Locator Location { get { return m_Location; } }
	}

	public class ProductTypeInfo : IProductTypeInfo
	{
		private string m_Directory;

		public ProductTypeInfo(string directory)
		{
			m_Directory = directory;
		}

		public string ProductDescription { get { return Path.GetFileName(m_Directory); } }
		public string ProductDirectory { get { return m_Directory; } }

		public IEnumerable Versions
		{
			get { return InstallInfo.FolderNames(m_Directory); }
		}
	}

	/// <summary>
	/// Describes a library container to create: its name, kind, version and the versions installed.
	/// </summary>
	public class LibraryComponentDescriptor : ILibraryComponentDescriptor, IMultiProductComponentDescriptor
	{
		private string m_Name = "";
		private string m_Version = "";
		private string m_SubType = "";
		private ComponentType m_LibraryType = ComponentType.LibraryContainer;
		private IEnumerable m_Versions;

		public string Name { get { return m_Name; } set { m_Name = value; } }
		public string Version { get { return m_Version; } set { m_Version = value; } }
		public ComponentType LibraryType { get { return m_LibraryType; } set { m_LibraryType = value; m_Versions = null; } }
		public string SubType { get { return m_SubType; } set { m_SubType = value; } }

		public IEnumerable Versions
		{
			get { return m_Versions ?? InstallInfo.Versions(m_LibraryType.ToString()); }
		}

		public void InitVersions(string key)
		{
			m_Versions = InstallInfo.Versions(key);
		}

		public IEnumerable ProductTypesInfo
		{
			get
			{
				List<IProductTypeInfo> products = new List<IProductTypeInfo>();
				string dir = InstallInfo.ProductDirectory(m_LibraryType.ToString());
				if (dir != null && Directory.Exists(dir))
					foreach (string sub in Directory.GetDirectories(dir))
						products.Add(new ProductTypeInfo(sub));
				return products;
			}
		}

		public void SetVersions(IProductTypeInfo product)
		{
			m_Versions = product.Versions;
		}
	}

	public class HostSystem : ISystem, ISystemLibraries
	{
		private string m_WorkingDirectory;
		private Dictionary<string, LibraryContainer> m_Added = new Dictionary<string, LibraryContainer>(StringComparer.OrdinalIgnoreCase);
		private List<LibraryContainer> m_Open = new List<LibraryContainer>();
		private string m_CustomerName = "";
		private string m_Site = "";

		/// <summary>
		/// The system of a workspace folder; its System.xml, where present, gives the customer and site.
		/// </summary>
		public HostSystem(string workingDirectory)
		{
			m_WorkingDirectory = Path.GetFullPath(workingDirectory);
			string file = Path.Combine(m_WorkingDirectory, "System.xml");
			if (File.Exists(file))
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(file);
				m_CustomerName = doc.DocumentElement.GetAttribute("Customer");
				m_Site = doc.DocumentElement.GetAttribute("Site");
			}
		}

		public string WorkingDirectory { get { return m_WorkingDirectory; } }
		public string CustomerName { get { return m_CustomerName; } }
		public string Site { get { return m_Site; } }
		public ISystemLibraries Libraries { get { return this; } }

		public Locator Location
		{
			get { return new Locator(Path.GetFileName(m_WorkingDirectory).Replace('.', '_')); }
		}

		public List<LibraryContainer> OpenComponents
		{
			get { return m_Open; }
		}

		private string FileOf(string name)
		{
			return Path.Combine(Path.Combine(m_WorkingDirectory, name), "Library.xml");
		}

		public bool Exists(string name)
		{
			return m_Added.ContainsKey(name) || Directory.Exists(Path.Combine(m_WorkingDirectory, name));
		}

		/// <summary>
		/// The registered library of that name, read from its file without opening it; a physical library's kind is
		/// its application where that names a kind.
		/// </summary>
		public LibContainerInfo GetLibraryInfo(string name)
		{
			ComponentType type = ComponentType.Library;
			bool onDisk = File.Exists(FileOf(name));
			if (!onDisk && !m_Added.ContainsKey(name))
				throw new GEException(ExceptionResources.LibraryNotFound, name);
			if (onDisk)
			{
				try
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(FileOf(name));
					type = (ComponentType)Enum.Parse(typeof(ComponentType), doc.DocumentElement.GetAttribute("Type"));
					ComponentType application;
					if (type == ComponentType.ctPhysical && Enum.TryParse(doc.DocumentElement.GetAttribute("Application"), out application))
						type = application;
				}
				catch (Exception)
				{
				}
			}
			return new LibContainerInfo(name, type, new Locator(Location, name));
		}

		public IComponentDescriptor GetComponentDescriptor(string name, ComponentType type)
		{
			LibraryComponentDescriptor descriptor = new LibraryComponentDescriptor();
			descriptor.Name = name;
			return descriptor;
		}

		/// <summary>
		/// Registers a new container, not yet saved, under the descriptor's name.
		/// </summary>
		public ILibraryContainer AddLibrary(IComponentDescriptor descriptor)
		{
			string name = descriptor.Name;
			if (name.Length == 0)
				throw new GEException(ExceptionResources.BlankName);
			if (Exists(name))
				throw new GEException(ExceptionResources.NameInUse, name);
			LibraryContainer container = new LibraryContainer(this, name);
			m_Added.Add(name, container);
			return container;
		}

		/// <summary>
		/// Removes the container's registration and its folder.
		/// </summary>
		public void DeleteLibrary(string name)
		{
			m_Added.Remove(name);
			string dir = Path.Combine(m_WorkingDirectory, name);
			if (Directory.Exists(dir))
				Directory.Delete(dir, true);
		}

		/// <summary>
		/// Drops the registration of a container added but not saved.
		/// </summary>
		public void Remove(string name)
		{
			m_Added.Remove(name);
		}

		public ISystemComponent OpenLibrary(string name, IErrorContext errorContext, object refer)
		{
			if (m_Added.ContainsKey(name))
				return m_Added[name];
			if (!File.Exists(FileOf(name)))
				throw new GEException(ExceptionResources.LibraryNotFound, name);
			LibraryContainer container = new LibraryContainer(this, name);
			container.ErrorContext = errorContext;
			container.Load();
			container.CheckVersionOnOpen(errorContext);
			container.WatchFile();
			m_Open.Add(container);
			return container;
		}

		public void ReleaseComponent(ISystemComponent component, object refer)
		{
			LibraryContainer container = component as LibraryContainer;
			if (container != null)
			{
				container.StopWatching();
				m_Open.Remove(container);
			}
		}
	}

	/// <summary>
	/// The host's workspace: its system, its components' proxies, and the view open for each.
	/// </summary>
	public class HostWorkspace : IWorkspace
	{
		private HostSystem m_System;
		private ArrayList m_Components = new ArrayList();
		private Hashtable m_Views = new Hashtable();

		public HostWorkspace(string folder)
		{
			m_System = new HostSystem(folder);
		}

		public ISystem Sys { get { return m_System; } }
		public IEnumerable Components { get { return m_Components; } }

		public void AddComponent(ComponentProxy proxy)
		{
			proxy.m_Workspace = this;
			m_Components.Add(proxy);
		}

		public void AddView(ComponentProxy proxy, IView view)
		{
			m_Views[view] = proxy;
		}

		public void RemoveView(IView view)
		{
			m_Views.Remove(view);
		}

		public IView FindView(ComponentProxy component)
		{
			foreach (DictionaryEntry entry in m_Views)
				if (entry.Value == component)
					return (IView)entry.Key;
			return null;
		}
	}
}

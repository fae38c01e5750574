// Stand-in for the host program's library container: loaded from and saved to
// <workspace>/<name>/Library.xml, with its product version's required and optional libraries from the install tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using QuataTro.Automation;
using QuataTro.Config.ProductDef;
using QuataTro.Util;

namespace QuataTro.Host
{
	/// <summary>
	/// Keeps a library container's model, read from and written to Library.xml in a folder named
	/// after the container under the system's working directory. Load sets the kind, application,
	/// version and subtype, then rebuilds the ordered list of function library references (paths
	/// under the install root) and user block libraries. Save writes them back in that order with
	/// reference paths made install-relative, pausing the file watch while it writes. The product
	/// version folder comes from the kind, application, version and, for kinds whose name starts
	/// with ctProduct, the subtype; its Product.xml lists the required and optional libraries, and
	/// the optional list is null when empty. AllNodes walks the model depth first with a stack of
	/// enumerators.
	/// </summary>
	public class BlockLibraryInfo : IBlockLibraryInfo
	{
		private string m_Name, m_Description;

		public BlockLibraryInfo(string name, string description)
		{
			m_Name = name;
			m_Description = description;
		}

		public string Name { get { return m_Name; } }
		public string Description { get { return m_Description; } }
	}

	public partial class LibraryContainer : ModelNode, ILibraryContainer
	{
		private HostSystem m_System;
		private ComponentType m_LibraryType = ComponentType.Library;
		private string m_Application = "";
		private string m_ProductVersion = "";
		private string m_SubType = "";
		private BlockLibraries m_Libraries;
		private RootProtection m_Protection = new RootProtection();
		private IErrorContext m_ErrorContext;
		private DateTime m_ModificationTime;
		private bool m_ReadOnly;

		public event FileSystemEventHandlerEx DocumentOnDiskChanged;
		public event EventHandler<ExternalLibraryUpgradeChoiceEventArgs> ExternalLibraryUpgradeChoice;
		public event EventHandler<BlockNotFoundEventArgs> BlockNotFound;

		public LibraryContainer(HostSystem system, string name)
		{
			m_System = system;
			m_Name = name;
			m_Libraries = new BlockLibraries(this);
		}

		public ISystem TheSystem { get { return m_System; } }
		public override Locator Location { get { return new Locator(m_System.Location, m_Name); } }
		public override IEnumerable Children { get { return m_Libraries; } }
		public bool ReadOnly { get { return m_ReadOnly; } }
		public IErrorContext ErrorContext { get { return m_ErrorContext; } set { m_ErrorContext = value; } }
		public IBlockLibraries Libraries { get { return m_Libraries; } }
		public string Application { get { return m_Application; } set { m_Application = value ?? ""; } }
		public ComponentType LibraryType { get { return m_LibraryType; } set { m_LibraryType = value; } }
		public string ProductVersion { get { return m_ProductVersion; } set { m_ProductVersion = value ?? ""; } }
		public string LibrarySubType { get { return m_SubType; } set { m_SubType = value ?? ""; } }
		public DateTime DocumentModificationTime { get { return m_ModificationTime; } }
		public IProtection Protection { get { return m_Protection; } }

		public string FilePath
		{
			get { return Path.Combine(Path.Combine(m_System.WorkingDirectory, m_Name), "Library.xml"); }
		}

		/// <summary>
		/// The install folder of the product that the kind, application and subtype name, or null.
		/// </summary>
		public string ProductDirectory
		{
			get
			{
				string dir = InstallInfo.ProductDirectory(InstallInfo.ProductKey(m_LibraryType, m_Application));
				if (dir != null && m_SubType.Length > 0 && m_LibraryType.ToString().StartsWith("ctProduct"))
					dir = Path.Combine(dir, m_SubType);
				return dir;
			}
		}

		/// <summary>
		/// The folder of the container's product version, which holds its product definition.
		/// </summary>
		public string ProductDefinitionPath
		{
			get
			{
				string dir = ProductDirectory;
				return dir != null && m_ProductVersion.Length > 0 ? Path.Combine(dir, m_ProductVersion) : null;
			}
		}

		private ArrayList ProductLibraries(bool required)
		{
			ArrayList libraries = new ArrayList();
			string dir = ProductDefinitionPath;
			string file = dir != null ? Path.Combine(dir, "Product.xml") : null;
			if (file == null || !File.Exists(file))
				return libraries;
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			foreach (XmlElement e in doc.DocumentElement.SelectNodes("Library"))
				if ((e.GetAttribute("Required") == "true") == required)
					libraries.Add(new BlockLibraryInfo(e.GetAttribute("Name"), e.GetAttribute("Description")));
			return libraries;
		}

		public ArrayList RequiredLibraries
		{
			get { return ProductLibraries(true); }
		}

		public ArrayList OptionalLibraries
		{
			get
			{
				ArrayList libraries = ProductLibraries(false);
				return libraries.Count > 0 ? libraries : null;
			}
		}

		public IEnumerable<UserBlock> AllUserBlocks()
		{
			foreach (object library in m_Libraries)
				if (library is UserBlockLibrary)
					foreach (UserBlock block in ((UserBlockLibrary)library).UserBlocks)
						yield return block;
		}

		/// <summary>
		/// Every object of the model below the container, depth first.
		/// </summary>
		public IEnumerable<ModelNode> AllNodes()
		{
			Stack<IEnumerator> stack = new Stack<IEnumerator>();
			stack.Push(Children.GetEnumerator());
			while (stack.Count > 0)
			{
				if (!stack.Peek().MoveNext())
				{
					stack.Pop();
					continue;
				}
				ModelNode node = (ModelNode)stack.Peek().Current;
				yield return node;
				stack.Push(node.Children.GetEnumerator());
			}
		}

		/// <summary>
		/// The name a library of the product definition is referenced by: its file's name.
		/// </summary>
		internal static string LibraryName(IBlockLibraryInfo info)
		{
			return Path.GetFileNameWithoutExtension(info.Name.Replace('\\', Path.DirectorySeparatorChar));
		}

		/// <summary>
		/// The file of a library of the product version.
		/// </summary>
		private string ProductLibraryFile(IBlockLibraryInfo info)
		{
			return Path.Combine(ProductDefinitionPath, info.Name.Replace('\\', Path.DirectorySeparatorChar));
		}

		public bool IsProductInstalledCorrectly(ref string badProduct)
		{
			if (ProductDefinitionPath == null)
				return true;
			foreach (IBlockLibraryInfo info in RequiredLibraries)
			{
				if (!File.Exists(ProductLibraryFile(info)))
				{
					badProduct = info.Name;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The object at the locator, the container itself standing at the given level.
		/// </summary>
		public ILocatable Find(Locator locator, int level)
		{
			if (locator == null || locator.Count <= level || String.Compare(locator[level], m_Name, true) != 0)
				return null;
			ModelNode node = this;
			for (int i = level + 1; i < locator.Count && node != null; i++)
			{
				ModelNode next = null;
				foreach (ModelNode child in node.Children)
					if (next == null && String.Compare(child.Name, locator[i], true) == 0)
						next = child;
				node = next;
			}
			return node;
		}

		public void LoadAllDemandLoadObjects(ref bool loaded)
		{
			m_Libraries.ReadBlockLibraries(false, null);
			loaded = true;
		}

		/// <summary>
		/// Raises BlockNotFound for each block type used in a user block that no referenced library provides.
		/// </summary>
		public void ResolveBlocks()
		{
			List<string> missing = new List<string>();
			foreach (UserBlock block in AllUserBlocks())
				foreach (InnerBlock inner in block.Blocks)
					if (m_Libraries.Provider(inner.BlockType) == null && !missing.Contains(inner.BlockType))
						missing.Add(inner.BlockType);
			foreach (string blockType in missing)
				if (BlockNotFound != null && m_Libraries.Provider(blockType) == null)
					BlockNotFound(this, new BlockNotFoundEventArgs(blockType));
		}

		public void Load()
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(FilePath);
			}
			catch (XmlException)
			{
				throw new GEException(ExceptionResources.CorruptConfigFile, FilePath);
			}
			XmlElement root = doc.DocumentElement;
			m_LibraryType = EnumAttr(root, "Type", ComponentType.Library);
			m_Application = Attr(root, "Application", "");
			m_ProductVersion = Attr(root, "Version", "");
			m_SubType = Attr(root, "SubType", "");
			m_Libraries.Clear();
			foreach (XmlElement e in root.ChildNodes.OfType<XmlElement>())
			{
				if (e.Name == "Reference")
					m_Libraries.Add(new FunctionLibrary(Path.Combine(InstallInfo.RootInstallDirectory, e.GetAttribute("Path"))));
				else if (e.Name == "UserBlockLibrary")
					m_Libraries.Add(UserBlockLibrary.Load(e));
			}
			m_ModificationTime = File.GetLastWriteTimeUtc(FilePath);
			m_ReadOnly = (File.GetAttributes(FilePath) & FileAttributes.ReadOnly) != 0;
		}

		/// <summary>
		/// A path under the install root relative to it; any other path as it is.
		/// </summary>
		private static string InstallRelative(string path)
		{
			string installRoot = InstallInfo.RootInstallDirectory + Path.DirectorySeparatorChar;
			return path.StartsWith(installRoot) ? path.Substring(installRoot.Length) : path;
		}

		public void Save()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("LibraryContainer");
			doc.AppendChild(root);
			root.SetAttribute("Name", m_Name);
			root.SetAttribute("Type", m_LibraryType.ToString());
			root.SetAttribute("Application", m_Application);
			root.SetAttribute("Version", m_ProductVersion);
			if (m_SubType.Length > 0)
				root.SetAttribute("SubType", m_SubType);
			foreach (object library in m_Libraries)
			{
				if (library is FunctionLibrary)
				{
					string path = ((FunctionLibrary)library).Path;
					XmlElement e = doc.CreateElement("Reference");
					e.SetAttribute("Path", InstallRelative(path));
					root.AppendChild(e);
				}
				else
					root.AppendChild(((UserBlockLibrary)library).Write(doc));
			}
			PauseWatching(true);
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
				doc.Save(FilePath);
			}
			catch (Exception e)
			{
				if (e is IOException || e is UnauthorizedAccessException)
					throw new GEException(e.Message);
				throw;
			}
			finally
			{
				PauseWatching(false);
			}
		}
	}
}

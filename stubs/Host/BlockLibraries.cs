// Stand-in for the host program's block libraries of a container: the function libraries it references from
// the install tree (files of block types) and its own user block libraries, in one ordered list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using QuataTro.Automation;
using QuataTro.Config.ProductDef;
using QuataTro.Util;

namespace QuataTro.Host
{
	public class LibraryInfo : ILibraryInfo
	{
		private string m_Name, m_Directory, m_FileName, m_FileType;

		public LibraryInfo(string name, string directory, string fileName, string fileType)
		{
			m_Name = name;
			m_Directory = directory;
			m_FileName = fileName;
			m_FileType = fileType;
		}

		public string Name { get { return m_Name; } }
		public string Directory { get { return m_Directory; } }
		public string FileName { get { return m_FileName; } }
		public string FileType { get { return m_FileType; } }
	}

	/// <summary>
	/// A function library: a file of block types, each with its pins.
	/// </summary>
	public class FunctionLibrary : ModelNode, IBlockLibrary
	{
		private string m_Path;
		private string m_Version = "";
		private Dictionary<string, XmlElement> m_BlockTypes;

		public FunctionLibrary(string path)
		{
			m_Path = path;
			m_Name = System.IO.Path.GetFileNameWithoutExtension(path);
		}

		public string Path { get { return m_Path; } }

		public LibraryType LibType
		{
			get
			{
				LibraryContainer container = Container;
				if (container != null)
					foreach (IBlockLibraryInfo info in container.RequiredLibraries)
						if (String.Compare(LibraryContainer.LibraryName(info), Name, true) == 0)
							return LibraryType.ltRequired;
				return LibraryType.ltOptional;
			}
		}

		public string ProductVersion
		{
			get
			{
				Read();
				return m_Version;
			}
		}

		/// <summary>
		/// The pin definitions of each block type, read from the file once; a missing file provides none.
		/// </summary>
		public Dictionary<string, XmlElement> BlockTypes
		{
			get
			{
				Read();
				return m_BlockTypes;
			}
		}

		internal void Read()
		{
			if (m_BlockTypes != null)
				return;
			m_BlockTypes = new Dictionary<string, XmlElement>(StringComparer.OrdinalIgnoreCase);
			if (!File.Exists(m_Path))
				return;
			XmlDocument doc = new XmlDocument();
			doc.Load(m_Path);
			m_Version = doc.DocumentElement.GetAttribute("Version");
			foreach (XmlElement block in doc.DocumentElement.SelectNodes("Block"))
				m_BlockTypes[block.GetAttribute("Type")] = block;
		}

		public LibraryInfo Info
		{
			get { return new LibraryInfo(Name, System.IO.Path.GetDirectoryName(m_Path), System.IO.Path.GetFileName(m_Path), "FunctionLibrary"); }
		}
	}

	/// <summary>
	/// The libraries of a container in order; the list also takes a library back at an index (undo).
	/// </summary>
	public class BlockLibraries : ArrayList, IBlockLibraries
	{
		private LibraryContainer m_Container;

		public BlockLibraries(LibraryContainer container)
		{
			m_Container = container;
		}

		public override int Add(object value)
		{
			((ModelNode)value).m_Parent = m_Container;
			return base.Add(value);
		}

		public override void Insert(int index, object value)
		{
			((ModelNode)value).m_Parent = m_Container;
			base.Insert(index, value);
		}

		public string[] GetLibraries()
		{
			List<string> names = new List<string>();
			foreach (ModelNode library in this)
				names.Add(library.Name);
			return names.ToArray();
		}

		public IBlockLibrary Library(string name)
		{
			foreach (ModelNode library in this)
				if (String.Compare(library.Name, name, true) == 0)
					return (IBlockLibrary)library;
			return null;
		}

		/// <summary>
		/// References the function library file at the path (a folder's file of the same name when the path
		/// is a folder); a library of that name already referenced is returned as it is.
		/// </summary>
		public IBlockLibrary Reference(string path)
		{
			path = path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
			if (Directory.Exists(path))
				path = System.IO.Path.Combine(path, System.IO.Path.GetFileName(path.TrimEnd(System.IO.Path.DirectorySeparatorChar)) + ".xml");
			if (!File.Exists(path))
				throw new GEException(ExceptionResources.CannotCreateObject, path);
			IBlockLibrary existing = Library(System.IO.Path.GetFileNameWithoutExtension(path));
			if (existing != null)
				return existing;
			FunctionLibrary library = new FunctionLibrary(System.IO.Path.GetFullPath(path));
			Add(library);
			return library;
		}

		public void Remove(string name)
		{
			object library = Library(name);
			if (library != null)
				base.Remove(library);
		}

		public void Remove(IBlockLibrary library)
		{
			base.Remove(library);
		}

		public int IndexOf(IBlockLibrary library)
		{
			return base.IndexOf(library);
		}

		public ILibraryInfo[] GetLibraryInfo()
		{
			List<ILibraryInfo> infos = new List<ILibraryInfo>();
			foreach (ModelNode library in this)
			{
				if (library is FunctionLibrary)
					infos.Add(((FunctionLibrary)library).Info);
				else
					infos.Add(new LibraryInfo(library.Name, System.IO.Path.GetDirectoryName(m_Container.FilePath),
						System.IO.Path.GetFileName(m_Container.FilePath), "UserBlockLibrary"));
			}
			return infos.ToArray();
		}

		public string[] GetFunctionLibaries()
		{
			List<string> names = new List<string>();
			foreach (ModelNode library in this)
				if (library is FunctionLibrary)
					names.Add(library.Name);
			return names.ToArray();
		}

		/// <summary>
		/// Reads the block types of every referenced function library.
		/// </summary>
		public void ReadBlockLibraries(bool b, object arg)
		{
			foreach (object library in this)
				if (library is FunctionLibrary)
					((FunctionLibrary)library).Read();
		}

		/// <summary>
		/// The function library that provides a block type, or null.
		/// </summary>
		public FunctionLibrary Provider(string blockType)
		{
			foreach (object library in this)
			{
				FunctionLibrary functions = library as FunctionLibrary;
				if (functions != null && functions.BlockTypes.ContainsKey(blockType))
					return functions;
			}
			return null;
		}
	}
}

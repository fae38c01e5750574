// Stand-in for the host program's automation library (QuataTro.Automation): the interfaces of its object
// model of library containers, its exceptions and its locators. The host classes behind them are in Host/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace QuataTro.Automation
{
	public enum ComponentType
	{
		MarkVI, MarkVIe, MarkVIeS, LibraryContainer, Library, ctPhysical,
		ctProduct, ctProduct_2100ST, ctProduct_MarkSTAT, ctProduct_LS2100e, ctTiming, ctTiming_MarkVIeS,
		cShapeLibrary, cGraphicLibrary, cDataLibrary, cMethodLibrary, cComponentParamDefLibrary, cFunctionLibrary, cScriptFunctionLibrary
	}

	public enum LibraryType { ltRequired, ltOptional, User }
	public enum Scope { Global, Local }
	public enum PinVisibility { Visible, Hidden }
	public enum ConnectionType2 { None, Direct }
	public enum VarDefUsage { Input, Output, ReadWrite }
	[Flags]
	public enum SearchOptions { None = 0, GlobalVariablesOnly = 1 }
	public enum HowToSearch { SearchFromRoot }
	public enum AccessRight { Read }
	public enum Modifiable { Modifiable, ReadOnly, NotModifiable }

	/// <summary>
	/// The host's error: Message is the format filled with the arguments; ExceptionBaseText keeps the format.
	/// </summary>
	public class GEException : ApplicationException
	{
		private string m_BaseText;
		private object m_UserData;

		public GEException(string message) : base(message)
		{
			m_BaseText = message;
		}

		public GEException(string format, params object[] args) : base(String.Format(format, args))
		{
			m_BaseText = format;
		}

		public GEException(string format, Exception inner, params object[] args) : base(String.Format(format, args), inner)
		{
			m_BaseText = format;
		}

		public string ExceptionBaseText
		{
			get { return m_BaseText; }
		}

		public object UserData
		{
			get { return m_UserData; }
			set { m_UserData = value; }
		}
	}

	public class GEFatalException : GEException
	{
		public GEFatalException(string message) : base(message) {}
	}

	public static class ExceptionResources
	{
		public static string FailedToOpenComponent { get { return "Failed to open component {0}."; } }
		public static string ProductVersionNotInstalled { get { return "Version {1} of {0} is not installed."; } }
		public static string CorruptConfigFile { get { return "The configuration file {0} is corrupt."; } }
		public static string ProtectionAuthorizeCancelled { get { return "Password entry was cancelled."; } }
		public static string ErrorLimitExceeded { get { return "The error limit was exceeded."; } }
		public static string BlankName { get { return "The name must not be blank."; } }
		public static string CannotCreateObject { get { return "Cannot create the object {0}."; } }
		public static string NameInUse { get { return "The name {0} is already in use."; } }
		public static string LibraryNotFound { get { return "There is no library container named {0}."; } }
	}

	/// <summary>
	/// A path of names from the system down to an object, e.g. "Workspace.Sample.Pumping.PumpCtl.Start".
	/// </summary>
	public class Locator
	{
		private List<string> m_Names = new List<string>();

		public Locator(string text)
		{
			m_Names.AddRange(text.Split('.'));
		}

		public Locator(Locator source, int levels)
		{
			m_Names.AddRange(source.m_Names.GetRange(0, Math.Min(levels, source.Count)));
		}

		public Locator(Locator parent, string name)
		{
			if (parent != null)
				m_Names.AddRange(parent.m_Names);
			m_Names.Add(name);
		}

		public int Count
		{
			get { return m_Names.Count; }
		}

		public string this[int level]
		{
			get { return m_Names[level]; }
		}

		public override string ToString()
		{
			return String.Join(".", m_Names.ToArray());
		}

		public override bool Equals(object obj)
		{
			Locator other = obj as Locator;
			return other != null && String.Compare(other.ToString(), ToString(), true) == 0;
		}

		public override int GetHashCode()
		{
			return ToString().ToLowerInvariant().GetHashCode();
		}
	}

	public interface ILocatable
	{
		Locator Location { get; }
	}

	public delegate void SearchResultsEventHandler(object sender, SearchResultsEventArgs e);

	public class SearchResultsEventArgs : EventArgs
	{
		private ILocatable m_Item;

		public SearchResultsEventArgs(ILocatable item)
		{
			m_Item = item;
		}

		public ILocatable Item
		{
			get { return m_Item; }
		}
	}

	/// <summary>
	/// The hits of a search, in the order found; each one added raises AddEvent.
	/// </summary>
	public class SearchResults : IEnumerable
	{
		private ArrayList m_Items = new ArrayList();

		public event SearchResultsEventHandler AddEvent;

		public void Add(ILocatable item)
		{
			m_Items.Add(item);
			if (AddEvent != null)
				AddEvent(this, new SearchResultsEventArgs(item));
		}

		public int Count
		{
			get { return m_Items.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}
	}

	public interface ISystem
	{
		IComponentDescriptor GetComponentDescriptor(string name, ComponentType type);
		ILibraryContainer AddLibrary(IComponentDescriptor descriptor);
		void DeleteLibrary(string name);
		ISystemLibraries Libraries { get; }
		ISystemComponent OpenLibrary(string name, QuataTro.Util.IErrorContext errorContext, object refer);
		void ReleaseComponent(ISystemComponent component, object refer);
		string WorkingDirectory { get; }
		string CustomerName { get; }
		string Site { get; }
	}

	public interface ISystemLibraries
	{
		void Remove(string name);
	}

	public interface ISystemComponent
	{
		ISystem TheSystem { get; }
		bool Search(string text, HowToSearch howTo, SearchOptions options, SearchResults results);
		ILocatable Find(Locator locator, int level);
		void LoadAllDemandLoadObjects(ref bool loaded);
	}

	public interface IVersionedComponent
	{
		string ProductDefinitionPath { get; }
	}

	public interface ILibraryContainer : ISystemComponent, IVersionedComponent
	{
		string Name { get; }
		Locator Location { get; }
		bool ReadOnly { get; }
		QuataTro.Util.IErrorContext ErrorContext { set; }
		void Save();
		IBlockLibraries Libraries { get; }
		ArrayList RequiredLibraries { get; }
		ArrayList OptionalLibraries { get; }
		string Application { get; set; }
		ComponentType LibraryType { get; set; }
		string ProductVersion { get; set; }
		string LibrarySubType { set; }
		DateTime DocumentModificationTime { get; }
		IProtection Protection { get; }
		void Validate(ref QuataTro.Util.IErrorContext errorContext);
		bool IsProductInstalledCorrectly(ref string badProduct);
		void Upgrade(string version, QuataTro.Util.IErrorContext errorContext);
		event QuataTro.Util.FileSystemEventHandlerEx DocumentOnDiskChanged;
		event EventHandler<ExternalLibraryUpgradeChoiceEventArgs> ExternalLibraryUpgradeChoice;
		event EventHandler<BlockNotFoundEventArgs> BlockNotFound;
	}

	public class ExternalLibraryUpgradeChoiceEventArgs : EventArgs
	{
		private string m_LibraryName;
		private string m_CurrentVersion;
		private IList<string> m_Versions;
		private string m_ChosenVersion = "";

		public ExternalLibraryUpgradeChoiceEventArgs(string libraryName, string currentVersion, IList<string> versions)
		{
			m_LibraryName = libraryName;
			m_CurrentVersion = currentVersion;
			m_Versions = versions;
		}

		public string LibraryName { get { return m_LibraryName; } }
		public string CurrentVersion { get { return m_CurrentVersion; } }
		public IList<string> Versions { get { return m_Versions; } }
		public string ChosenVersion
		{
			get { return m_ChosenVersion; }
			set { m_ChosenVersion = value; }
		}
	}

	public class BlockNotFoundEventArgs : EventArgs
	{
		private string m_BlockType;

		public BlockNotFoundEventArgs(string blockType)
		{
			m_BlockType = blockType;
		}

		public string BlockType { get { return m_BlockType; } }
	}

	public interface IComponentDescriptor
	{
		string Name { get; set; }
		string Version { get; set; }
		ComponentType LibraryType { set; }
	}

	public interface ILibraryComponentDescriptor : IComponentDescriptor
	{
		IEnumerable Versions { get; }
		void InitVersions(string key);
		string SubType { set; }
	}

	public interface IMultiProductComponentDescriptor
	{
		IEnumerable ProductTypesInfo { get; }
		void SetVersions(QuataTro.Config.ProductDef.IProductTypeInfo product);
	}

	public interface IProtection
	{
		event AuthorizeEventHandler Authorize;
		event EventHandler PasswordChanged;
		bool CanAccess(AccessRight right, bool b);
	}

	public delegate void AuthorizeEventHandler(object sender, AuthorizeEventArgs e);

	/// <summary>
	/// Asks for the password of one protected object; the handler fills in Password or sets Cancel.
	/// </summary>
	public class AuthorizeEventArgs : EventArgs
	{
		private string m_ObjectName;
		private string m_Password;
		private bool m_Cancel;

		public AuthorizeEventArgs(string objectName)
		{
			m_ObjectName = objectName;
		}

		public string ObjectName { get { return m_ObjectName; } }
		public string Password
		{
			get { return m_Password; }
			set { m_Password = value; }
		}
		public bool Cancel
		{
			get { return m_Cancel; }
			set { m_Cancel = value; }
		}
	}

	public interface IBlockLibraries : IList
	{
		string[] GetLibraries();
		IBlockLibrary Library(string name);
		IBlockLibrary Reference(string path);
		void Remove(string name);
		void Remove(IBlockLibrary library);
		int IndexOf(IBlockLibrary library);
		ILibraryInfo[] GetLibraryInfo();
		string[] GetFunctionLibaries();
		void ReadBlockLibraries(bool b, object arg);
	}

	public interface IBlockLibrary
	{
		LibraryType LibType { get; }
		string ProductVersion { get; }
	}

	public interface IUserBlockLibrary : IBlockLibrary
	{
		string Name { get; }
		string Description { get; }
		IEnumerable UserBlocks { get; }
	}

	public interface ILibraryInfo
	{
		string Name { get; }
		string Directory { get; }
		string FileName { get; }
		string FileType { get; }
	}

	public interface IBlock
	{
		string Name { get; }
		string BlockType { get; }
		ISymbolList SymbolList { get; }
		IBlockOwnerList OwnerList { get; }
	}

	public interface IBlockOwnerList
	{
		object Parent { get; }
	}

	public interface IUserBlock : IBlock
	{
		string Description { get; }
		IProtection Protection { get; }
		bool IsEmbedded();
		bool IsUnlinked();
		IEnumerable Blocks { get; }
		object AddSymbol();
		void AddSymbol(object symbol);
		void RemoveSymbol(object symbol);
	}

	public interface IUserBlockDef : IUserBlock
	{
		IEnumerable Pins { get; }
		string ParentName { get; }
	}

	public interface ITaskDef {}

	public interface IProgramDef
	{
		IEnumerable Blocks { get; }
	}

	public interface ITopUserBlock {}
	public interface IProgram {}
	public interface ITableDef {}
	public interface ISymbol {}

	public interface ISymbolList : IEnumerable
	{
		ISymbolList GlobalList { get; }
	}

	public interface IBrowseListName
	{
		string Name { set; }
	}

	public interface IVariable : ISymbol, ILocatable
	{
		string Name { get; }
		string FullName { get; }
		string Connection { get; }
		Scope Scope { get; }
		IVariable RootVariable { get; }
		ConnectionType2 ConnectionType2 { get; }
	}

	public interface IPinVariable : IVariable
	{
		PinVisibility Visibility { get; }
		IBlock Block { get; }
	}

	public interface IControllerVariable : IVariable
	{
		VarDefUsage VarDefUsage { get; }
		object LocalVariable { get; }
	}

	public interface IProgramVariable {}
	public interface IAttribute {}

	public interface IUserAttributeList
	{
		IEnumerable Symbols { get; }
		object AddSymbol();
		void AddSymbol(object symbol);
		void RemoveSymbol(object symbol);
	}

	public interface IModifiable
	{
		PropertyModifiableInfo GetPropertyModifiableInfo(string propName, bool authorizeModify);
	}

	public class PropertyModifiableInfo
	{
		private string m_PropertyName;
		private Modifiable m_Modifiable;

		public PropertyModifiableInfo(string propertyName, Modifiable modifiable)
		{
			m_PropertyName = propertyName;
			m_Modifiable = modifiable;
		}

		public string PropertyName { get { return m_PropertyName; } }
		public Modifiable Modifiable { get { return m_Modifiable; } }
	}
}

namespace QuataTro.Config.ProductDef
{
	public interface IBlockLibraryInfo
	{
		string Name { get; }
		string Description { get; }
	}

	public interface IProductTypeInfo
	{
		string ProductDescription { get; }
		string ProductDirectory { get; }
		IEnumerable Versions { get; }
	}

	public enum ControllerApplication { MarkVIe, WindPitch, Mark3 }
}

namespace QuataTro.CommonInterfaces
{
	public interface ILibContainerInfo
	{
		string Name { get; }
		QuataTro.Automation.ComponentType LibType { get; }
		QuataTro.Automation.Locator Location { get; }
	}

	public interface IDeviceInfo
	{
		QuataTro.Automation.ComponentType DeviceType { get; }
	}
}

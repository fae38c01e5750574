// Stand-in for the host program's upgrade of a library container to another installed product version.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using QuataTro.Automation;
using QuataTro.Config.ProductDef;
using QuataTro.Util;

namespace QuataTro.Host
{
	public partial class LibraryContainer
	{
		/// <summary>
		/// Moves the container to another installed version of its product: a referenced library that the new
		/// version provides is referenced from the new version's folder, the new version's required libraries are
		/// added, and an external library (neither required nor optional in the old version) may take one of the
		/// versions kept in &lt;new version folder&gt;/External/&lt;name&gt;/&lt;library version&gt;/&lt;name&gt;.xml.
		/// Each change is reported.
		/// </summary>
		public void Upgrade(string version, IErrorContext errorContext)
		{
			Dictionary<string, string> oldProduct = ProductLibraryFiles();
			string oldVersion = m_ProductVersion;
			m_ProductVersion = version;
			Dictionary<string, string> newProduct = ProductLibraryFiles();
			errorContext.ReportError(Location, ErrorType.Information,
				String.Format("Product version {0} upgraded to {1}.", oldVersion, version));
			for (int i = 0; i < m_Libraries.Count; i++)
			{
				FunctionLibrary library = m_Libraries[i] as FunctionLibrary;
				if (library == null)
					continue;
				string path = null;
				if (newProduct.ContainsKey(library.Name))
					path = newProduct[library.Name];
				else if (!oldProduct.ContainsKey(library.Name))
					path = ExternalChoice(library);
				else
					errorContext.ReportError(library.Location, ErrorType.Warning,
						String.Format("{0} is not part of version {1}; it stays referenced as it was.", library.Name, version));
				if (path == null || path == library.Path)
					continue;
				FunctionLibrary upgraded = new FunctionLibrary(path);
				m_Libraries.RemoveAt(i);
				m_Libraries.Insert(i, upgraded);
				errorContext.ReportError(upgraded.Location, ErrorType.Information,
					String.Format("{0} {1} replaced by {2} ({3}).", library.Name, library.ProductVersion, upgraded.ProductVersion, InstallRelative(path)));
			}
			foreach (IBlockLibraryInfo info in RequiredLibraries)
			{
				string name = LibraryName(info);
				if (m_Libraries.Library(name) == null)
					errorContext.ReportError(((ModelNode)m_Libraries.Reference(newProduct[name])).Location, ErrorType.Information,
						String.Format("Required library {0} referenced.", name));
			}
		}

		/// <summary>
		/// The file of each required and optional library of the container's product version, by library name.
		/// </summary>
		private Dictionary<string, string> ProductLibraryFiles()
		{
			Dictionary<string, string> files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			ArrayList infos = RequiredLibraries;
			infos.AddRange(OptionalLibraries ?? new ArrayList());
			foreach (IBlockLibraryInfo info in infos)
				files[LibraryName(info)] = Path.GetFullPath(ProductLibraryFile(info));
			return files;
		}

		/// <summary>
		/// Asks for the version of an external library to reference among those the product version keeps;
		/// null when there are none or none was chosen.
		/// </summary>
		private string ExternalChoice(FunctionLibrary library)
		{
			string dir = Path.Combine(Path.Combine(ProductDefinitionPath, "External"), library.Name);
			if (!Directory.Exists(dir) || ExternalLibraryUpgradeChoice == null)
				return null;
			List<string> versions = InstallInfo.FolderNames(dir);
			ExternalLibraryUpgradeChoiceEventArgs e = new ExternalLibraryUpgradeChoiceEventArgs(library.Name, library.ProductVersion, versions);
			if (versions.Count > 0)
				ExternalLibraryUpgradeChoice(this, e);
			return String.IsNullOrEmpty(e.ChosenVersion) ? null : Path.Combine(Path.Combine(dir, e.ChosenVersion), library.Name + ".xml");
		}

		/// <summary>
		/// Checks, when the container is opened, that its product version is installed; if not, it upgrades to
		/// the version that ToolboxGlobal "UpgradeVersion" names, else throws ProductVersionNotInstalled (inside
		/// another GEException) with "kind|version|application" as its UserData.
		/// </summary>
		internal void CheckVersionOnOpen(IErrorContext errorContext)
		{
			string dir = ProductDefinitionPath;
			if (dir == null || Directory.Exists(dir))
				return;
			string version = ToolboxGlobal.Values.GetValue("UpgradeVersion") as string;
			if (!String.IsNullOrEmpty(version))
			{
				Upgrade(version, errorContext);
				return;
			}
			GEException inner = new GEException(ExceptionResources.ProductVersionNotInstalled, m_LibraryType, m_ProductVersion);
			inner.UserData = m_LibraryType + "|" + m_ProductVersion + "|" + m_Application;
			throw new GEException(inner.Message, inner);
		}
	}
}

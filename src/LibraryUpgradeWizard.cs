/*
 * Builds the list of versions a library container can be upgraded to, then adds the intro,
 * no-newer-versions and version-selection pages, in that order. It reads the installed versions by
 * application name or library type. It keeps each one that is later than the container's own
 * version, or later than the version of any required library in it. CompareVersions supplies the
 * ordering rule, and Page2 uses the same method to pick the latest version.
 */
using System;
using System.Collections;
using System.Resources;

using QuataTro;
using QuataTro.Util;
using QuataTro.Automation;
using QuataTro.Config.ProductDef;

namespace QuataTro.UI.Library
{
	public class LibraryUpgradeWizard : Util.Wizard
	{
		private ILibraryContainer m_LibContainer;
		/// <summary>
		/// Distinct version strings, kept in the order they were first found.
		/// </summary>
		private ArrayList m_NewerVersions;
		private string m_UpgradeVersion = "";

		private void InitializeComponent()
		{
			m_FinishButton.Name = "buttonFinish";
			labelTitle.Name = "labelTitle";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(577, 405);
			this.Name = "LibraryUpgradeWizard";
			this.Text = "Library Version Upgrade Wizard";
		}

		public LibraryUpgradeWizard(ILibraryContainer libraryContainer)
		{
			m_LibContainer = libraryContainer;
			m_NewerVersions = new ArrayList();

			string[] versions = null;

			// The application text picks which install list is read: WindPitch and Mark3 use fixed
			// keys, and any other text reads the list for the library type.
			if (libraryContainer.Application == ControllerApplication.WindPitch.ToString())
			{
				versions = InstallInfo.Versions("WindPitch");
			}
			else if (libraryContainer.Application == ControllerApplication.Mark3.ToString())
			{
				versions = InstallInfo.Versions("WindPitch2_5");
			}
			else
			{
				QuataTro.Util.InstallInfo.VersionIsSupportedCallbackDelegate filter = null;
				if (libraryContainer.LibraryType == ComponentType.ctPhysical)
				{
					// Only physical libraries pass a support filter; every other type passes null.
					filter = new QuataTro.Util.InstallInfo.VersionIsSupportedCallbackDelegate(DeviceUtil.MarkVIeVersionIsSupportedFilter);
				}
				versions=InstallInfo.Versions(libraryContainer.LibraryType.ToString(), "", filter);
			}

			string version = m_LibContainer.ProductVersion;
			foreach (string ver in versions) 
			{
				// Versions compare by their numbers, so "10.0" counts as newer than "9.0".
				if (CompareVersions(ver, version) > 0) 
				{
					m_NewerVersions.Add(ver);
				}
			}

			// Also offer versions later than those of the required libraries.

					foreach (IBlockLibrary lib in m_LibContainer.Libraries )
					{	
					// Null entries are skipped. Contains stops duplicates, so with a container at
					// 2.0, a required library at 1.0 and versions {1.5, 2.5}, the list ends as
					// {2.5, 1.5}.
					if (lib != null &&lib.LibType == LibraryType.ltRequired)
					{
						version = lib.ProductVersion;
						foreach (string ver in versions) 
						{
							if (CompareVersions(ver, version) > 0) 
							{
								if (! m_NewerVersions.Contains(ver))
								{
									m_NewerVersions.Add(ver);
								}
							}
						}
					}
				}


			// The pages are added only after m_NewerVersions is complete.
			InitializeComponent();
			ShowPageNumbering = false;

			AddPage(new LibraryUpgradeWizardIntroPage(this));
			AddPage(new LibraryUpgradeWizardNoNewerVersionsPage(this));
			AddPage(new LibraryUpgradeWizardSelectNewerVersionPage(this));
		}

		public ILibraryContainer LibraryContainer
		{
			get
			{
				return m_LibContainer;
			}
		}

		public string UpgradeVersion
		{
			get
			{
				return m_UpgradeVersion;
			}
			set
			{
				m_UpgradeVersion = value;
			}
		}

		/// <summary>
		/// Compares two versions by their numbers; text that is no version compares as text.
		/// </summary>
		internal static int CompareVersions(string a, string b)
		{
			Version va, vb;
			// Both strings must parse as versions. Version.TryParse needs at least major.minor, so
			// "10" falls back to a text comparison.
			if (Version.TryParse(a, out va) && Version.TryParse(b, out vb))
			{
				return va.CompareTo(vb);
			}
			return String.Compare(a, b);
		}

		internal string[] NewerVersions
		{
			get
			{
				// Each call builds a new array.
				return m_NewerVersions.ToArray( typeof(string) ) as String[];
			}
		}
	}
}

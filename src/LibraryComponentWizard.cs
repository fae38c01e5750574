/*
 * Builds a library container through a two-page wizard; the pages share state through the
 * Descriptor, LibraryContainer and LibraryType properties. The workspace constructor takes the
 * system from the workspace, lays out the form and adds the pages. Finishing saves the container
 * the pages have set, and cancelling deletes that library by name. On load, the help provider is
 * pointed at a help file for the UI language, falling back to the base file.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using QuataTro.Util;
using QuataTro.UI;
using QuataTro.Automation;
using QuataTro.DocumentView;

namespace QuataTro.UI.Library
{
	/// <summary>
	/// Summary description for LibraryComponentWizard.
	/// </summary>
	public class LibraryComponentWizard :  Wizard
	{
		private ISystem m_Sys=null;
		private ILibraryComponentDescriptor m_Descriptor = null;
		private ILibraryContainer m_Library = null;
		private ComponentType m_LibraryType;

		/// <summary>
		/// Skips layout and Initialize, so Sys stays null and no pages are added.
		/// </summary>
		public LibraryComponentWizard() {}
		public LibraryComponentWizard(IWorkspace workspace)
		{
			m_Sys=workspace.Sys;
			InitializeComponent();
			// Must follow the assignment of m_Sys, because Initialize calls
			// Sys.GetComponentDescriptor.
			this.Initialize();
		}

		/// <summary>
		/// Initialize the component
		/// </summary>
		public void Initialize()
		{
			this.Text="Library Container Creation Wizard";
			// The as-cast leaves Descriptor null if the returned descriptor is not an
			// ILibraryComponentDescriptor.
			this.Descriptor=Sys.GetComponentDescriptor("",ComponentType.LibraryContainer) as ILibraryComponentDescriptor;
			this.m_LibraryType=ComponentType.Library;
			AddPage(new Page1(this));
			AddPage(new Page2(this));
		}

		public ILibraryComponentDescriptor Descriptor
		{
			set{m_Descriptor=value;}
			get{return m_Descriptor;}
		}
		public ISystem Sys
		{
			get{return m_Sys;}
		}
		public ILibraryContainer LibraryContainer
		{
			get{return m_Library;}
			set{m_Library=value;}
		}
		public ComponentType LibraryType
		{
			get{return m_LibraryType;}
			set{m_LibraryType=value;}
		}
		
		#region Component Designer generated code

		/// <summary>
		/// With no container set, it returns true without saving. GEFatalException is rethrown,
		/// while any other exception is shown to the user and makes it return false.
		/// </summary>
		protected override bool OnFinish()
		{
			if(this.LibraryContainer!=null)
			{
				try
				{
					this.LibraryContainer.ErrorContext=new ErrorContext();
					this.LibraryContainer.Save();
				}
				catch(System.Exception e)
				{
					if(e is GEFatalException)
						throw;
					ExceptionMessageBox.Show(this as IWin32Window,e);
					return false;
				}
			}
			return true;
		}


		protected override void OnCancel()
		{
			if(this.LibraryContainer!=null)
			{
				Sys.DeleteLibrary(LibraryContainer.Name);
			}
		}


		private void InitializeComponent()
		{
			//
			// LibraryComponentWizard
			//
			this.SuspendLayout();
			this.ClientSize = new System.Drawing.Size(494, 358);
			this.Name = "LibraryComponentWizard";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// For UI language "de", it tries Library_Editor_de.chm in the startup folder, then
		/// Library_Editor.chm. For English the name stays empty, so the existence check fails and
		/// the base file is used.
		/// </summary>
		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);

			string baseHelpName=
				ComponentType.Library.ToString()+"_Editor";
			string baseHelpLanguageName="";
			if(string.Compare(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, "en", true)!=0)
			{
				baseHelpLanguageName=baseHelpName+"_"+
					CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
				baseHelpLanguageName=Path.Combine(Application.StartupPath, baseHelpLanguageName + ".chm");
			}
			if(!File.Exists(baseHelpLanguageName))
			{
				baseHelpLanguageName=Path.Combine(Application.StartupPath, baseHelpName + ".chm");
			}
		
			this.WizardHelpProvider.HelpNamespace=baseHelpLanguageName;
			WizardHelpProvider.SetHelpNavigator(this,HelpNavigator.Topic);
			WizardHelpProvider.SetHelpKeyword(this,"LibraryContainerEditor.htm");

		}


		/// <summary>
		/// Sending F1 lets the help provider open the topic set in OnLoad.
		/// </summary>
		protected override bool OnHelp()
		{
			System.Windows.Forms.SendKeys.Send("{F1}");

			return base.OnHelp ();
		}

	}
}

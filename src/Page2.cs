/*
 * Wizard page that picks the version, and for some library types the product type or application,
 * of a new library component, then references its libraries. With saveAndValidate false,
 * DoDataExchange fills the combos. Physical libraries get applications based on which install
 * directories exist, product types come from the descriptor's product list, and timing libraries
 * take the descriptor's versions. In each case the numerically latest version is selected. Each
 * change of version rebuilds the optional-library list from the shared container. With
 * saveAndValidate true, the page stores the version, builds an install directory and references
 * every required library and every checked optional one under it. It removes the library from the
 * system by descriptor name when that fails, and also when the user steps back.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.ComponentModel;

using QuataTro.Util;
using QuataTro.Automation;
using QuataTro.Config.ProductDef;

namespace QuataTro.UI.Library
{
	/// <summary>
	/// Library--Version Number
	/// </summary>
	public class Page2 : WizardPage
	{
        private System.ComponentModel.IContainer components;
        // controls
        private System.Windows.Forms.ComboBox comboBoxVersion;
        private System.Windows.Forms.ListView m_OptionalLibrariesList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelApplication;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.ComboBox comboBoxApplication;
        /// <summary>
        /// Last path segment of the chosen product's directory, set by PopulateProductInfo or
        /// SelectType. On save it is the middle segment of the path for product types, and it stays
        /// null until one of those runs.
        /// </summary>
        private String ProductSubType;

        public Page2(LibraryComponentWizard wiz) : 
            base(wiz)
        {		
			InitializeComponent();
			
			Title = "Product Version";
		}	

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.comboBoxVersion = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_OptionalLibrariesList = new System.Windows.Forms.ListView();
            this.label1 = new System.Windows.Forms.Label();
            this.labelApplication = new System.Windows.Forms.Label();
            this.comboBoxApplication = new System.Windows.Forms.ComboBox();
            this.labelType = new System.Windows.Forms.Label();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // comboBoxVersion
            // 
            this.comboBoxVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVersion.Location = new System.Drawing.Point(72, 56);
            this.comboBoxVersion.Name = "comboBoxVersion";
            this.comboBoxVersion.Size = new System.Drawing.Size(123, 21);
            this.comboBoxVersion.Sorted = true;
            this.comboBoxVersion.TabIndex = 13;
            this.comboBoxVersion.SelectedIndexChanged += new System.EventHandler(this.comboBoxVersion_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(49, 14);
            this.label3.TabIndex = 12;
            this.label3.Text = "Version:";
            // 
            // m_OptionalLibrariesList
            // 
            this.m_OptionalLibrariesList.CheckBoxes = true;
            this.m_OptionalLibrariesList.Location = new System.Drawing.Point(16, 136);
            this.m_OptionalLibrariesList.Name = "m_OptionalLibrariesList";
            this.m_OptionalLibrariesList.Size = new System.Drawing.Size(440, 168);
            this.m_OptionalLibrariesList.TabIndex = 14;
            this.m_OptionalLibrariesList.UseCompatibleStateImageBehavior = false;
            this.m_OptionalLibrariesList.View = System.Windows.Forms.View.Details;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 104);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 16);
            this.label1.TabIndex = 15;
            this.label1.Text = "Optional Libraries:";
            // 
            // labelApplication
            // 
            this.labelApplication.Location = new System.Drawing.Point(232, 56);
            this.labelApplication.Name = "labelApplication";
            this.labelApplication.Size = new System.Drawing.Size(64, 14);
            this.labelApplication.TabIndex = 12;
            this.labelApplication.Text = "Application:";
            // 
            // comboBoxApplication
            // 
            this.comboBoxApplication.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxApplication.Location = new System.Drawing.Point(304, 56);
            this.comboBoxApplication.Name = "comboBoxApplication";
            this.comboBoxApplication.Size = new System.Drawing.Size(152, 21);
            this.comboBoxApplication.TabIndex = 13;
            this.comboBoxApplication.SelectedIndexChanged += new System.EventHandler(this.comboBoxApplication_SelectedIndexChanged);
            // 
            // labelType
            // 
            this.labelType.Location = new System.Drawing.Point(16, 16);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(48, 14);
            this.labelType.TabIndex = 16;
            this.labelType.Text = "Type:";
            // 
            // comboBoxType
            // 
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.Location = new System.Drawing.Point(72, 16);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(232, 21);
            this.comboBoxType.Sorted = true;
            this.comboBoxType.TabIndex = 17;
            this.comboBoxType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxType_SelectionChangeCommitted);
            // 
            // Page2
            // 
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_OptionalLibrariesList);
            this.Controls.Add(this.comboBoxVersion);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labelApplication);
            this.Controls.Add(this.comboBoxApplication);
            this.Name = "Page2";
            this.Size = new System.Drawing.Size(480, 336);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Returns true after filling the controls. When reading them back, it returns false only
        /// after showing a library error.
        /// </summary>
        public override bool DoDataExchange( bool saveAndValidate )
        {
            base.DoDataExchange( saveAndValidate );

            // One library type, read once, drives both the filling and the saving branches.
            ComponentType libraryType = Wizard.LibraryType;

            if (!saveAndValidate) // Setting
            {
                if (libraryType == ComponentType.ctPhysical)
                {
                    this.labelType.Hide();
                    this.comboBoxType.Hide();

                    // Each application counts as available only when its install directory exists.
                    bool haveMarkVIe = false;
                    bool haveWindPitch = false;
                    bool haveWindPitch2_5  = false;
                    if (Directory.Exists(QuataTro.Util.InstallInfo.MarkVIeDirectory))
                    {
                        haveMarkVIe = true;
                    }
                    if (Directory.Exists(QuataTro.Util.InstallInfo.WindPitchDirectory))
                    {
                        haveWindPitch = true;
                    }
                    if (Directory.Exists(QuataTro.Util.InstallInfo.WindPitch2_5Directory))
                    {
                        haveWindPitch2_5 = true;
                    }


                    // Cleared so that a repeat visit doesn't duplicate the entries.
                    comboBoxApplication.Items.Clear();

                    // When both families exist, the combo stays visible with GeneralPurpose first,
                    // so index 0 selects it.
                    if (haveMarkVIe && (haveWindPitch||haveWindPitch2_5))
                    {
                        comboBoxApplication.Items.Add(LibraryComponentUIResources.GeneralPurpose);
                        if (haveWindPitch)
                        {
                            comboBoxApplication.Items.Add (ControllerApplication.WindPitch.ToString());
                        }
                        if (haveWindPitch2_5)
                        {
                            comboBoxApplication.Items.Add(ControllerApplication.Mark3);
                        }
                    }
                    else if (haveMarkVIe)
                    {
                        // With only MarkVIe present the combo is hidden but still holds
                        // GeneralPurpose, so the index-0 selection and the save branch still
                        // resolve to MarkVIe.
                        this.labelApplication.Hide();
                        this.comboBoxApplication.Hide();
                        comboBoxApplication.Items.Add(LibraryComponentUIResources.GeneralPurpose);
                    }
                    else if (haveWindPitch||haveWindPitch2_5)
                    {
                        // The chooser shows only when both WindPitch directories exist, because a
                        // single entry leaves nothing to choose.
                        if (!haveWindPitch || ! haveWindPitch2_5)
                        {
                            this.labelApplication.Hide();
                            this.comboBoxApplication.Hide();
                        }

                        if (Directory.Exists(QuataTro.Util.InstallInfo.WindPitchDirectory))
                        {
                            comboBoxApplication.Items.Add (ControllerApplication.WindPitch.ToString());
                        }
                        if (Directory.Exists(QuataTro.Util.InstallInfo.WindPitch2_5Directory))
                        {
                            comboBoxApplication.Items.Add(ControllerApplication.Mark3);
                        }
                    }

                    // Setting the index raises comboBoxApplication_SelectedIndexChanged, which
                    // loads the versions for that application and selects the latest.
                    comboBoxApplication.SelectedIndex = 0;
                }
                else if ((libraryType == ComponentType.ctProduct)||
 					(libraryType == ComponentType.ctProduct_2100ST) |
					(libraryType == ComponentType.ctProduct_MarkSTAT) |
					(libraryType == ComponentType.ctProduct_LS2100e))
                {
                    // Fills the type combo and loads the first product type's versions, subtype
                    // and descriptor data.
                    PopulateProductInfo();

                    this.labelType.Show();
                    this.comboBoxType.Show();
                    this.labelApplication.Hide();
                    this.comboBoxApplication.Hide();
                    
                    // The hidden application combo is given GeneralPurpose. Selecting it runs the
                    // application handler, which skips loading versions for non-physical types.
                    comboBoxApplication.Items.Add(QuataTro.UI.Library.LibraryComponentUIResources.GeneralPurpose);
                    comboBoxApplication.SelectedIndex = 0;

                    // Items sort as text, so position can't give the latest: for {"10.0", "9.0",
                    // "9.5"} the loop settles on "10.0".
                    string latestVersion = comboBoxVersion.Items[0].ToString();
                    foreach ( String ver in comboBoxVersion.Items )
                    {
                        // Versions compare by their numbers, so "10.0" is later than "9.0". The
                        // same rule picks the latest version in the other places too.
                        if ( LibraryUpgradeWizard.CompareVersions(ver, latestVersion) > 0 )
                            latestVersion = ver;
                    }

                    // FindString matches by prefix. In the sorted list an exact entry comes before
                    // any longer entry that shares its prefix.
                    int index = comboBoxVersion.FindString(latestVersion);
                    if (index >= 0)
                    {
                        comboBoxVersion.SelectedIndex = index;
                    }
                }
                else if (libraryType == ComponentType.ctTiming || libraryType == ComponentType.ctTiming_MarkVIeS)
                {
                    labelApplication.Hide();
                    comboBoxApplication.Hide();
                    labelType.Hide();
                    comboBoxType.Hide();
                    m_OptionalLibrariesList.Hide();
                    label1.Hide();

                    comboBoxVersion.Items.Clear();

                    foreach (string ver in Descriptor.Versions)
                        comboBoxVersion.Items.Add(ver);

                    string latestVersion = comboBoxVersion.Items[0].ToString();
                    foreach (String ver in comboBoxVersion.Items)
                    {
                            if (LibraryUpgradeWizard.CompareVersions(ver, latestVersion) > 0)
                            latestVersion = ver;
                    }

                    int index = comboBoxVersion.FindString(latestVersion);
                    if (index >= 0)
                    {
                        comboBoxVersion.SelectedIndex = index;
                    }
                }


                // The filling path always reports success.
                return true;
            }
            else // Getting 
            {
                // Library errors from any step below end up here, are shown to the user, and make
                // the page report failure.
                try
                {
                    // Version of the library
                    Descriptor.Version = comboBoxVersion.Text;
                
                    // Create the library container
                    if (LibraryContainer != null)
                    {
                        // On failure the half-built library is removed from the system by
                        // descriptor name, then the error is rethrown to the outer handler.
                        try
                        {
                            // When the type matches no branch below, dir stays empty and each
                            // library path is just its name.
                            String dir = "";
                            String requiredParentDir = "";
                            String optionalParentDir = "";

                            // The container gets its type and version before its required list is
                            // read and referenced.
                            LibraryContainer.LibraryType = Wizard.LibraryType;
                            LibraryContainer.ProductVersion = Descriptor.Version;

                            ArrayList requiredLibs = LibraryContainer.RequiredLibraries;

                            if (libraryType == ComponentType.ctPhysical)
                            {
                                // The physical branch picks the install root from the application
                                // text. The resource string compared here holds the same text,
                                // ControllerApplication.WindPitch.ToString(), that fills the combo.
                                if (comboBoxApplication.Text == LibraryComponentUIResources.WindPitch)
                                {
                                    // For example, version "3.1" gives the WindPitch install root
                                    // joined with "3.1".
                                    dir = System.IO.Path.Combine(InstallInfo.WindPitchDirectory, Descriptor.Version);
                                    LibraryContainer.Application = ControllerApplication.WindPitch.ToString();
                                }
                                else if (comboBoxApplication.Text == ControllerApplication.Mark3.ToString())
                                {
                                    dir = System.IO.Path.Combine(InstallInfo.WindPitch2_5Directory, Descriptor.Version);
                                    LibraryContainer.Application = ControllerApplication.Mark3.ToString();
                                }
                                else if (comboBoxApplication.Text == LibraryComponentUIResources.GeneralPurpose)
                                {
                                    dir = System.IO.Path.Combine(InstallInfo.MarkVIeDirectory, Descriptor.Version);
                                    LibraryContainer.Application = ControllerApplication.MarkVIe.ToString();
                                }
                                else // No app selected, default to MarkVIe 
                                {
                                    // With no known application text, the MarkVIe root is used and
                                    // the container's Application is left as it was.
                                    dir = System.IO.Path.Combine(InstallInfo.MarkVIeDirectory, Descriptor.Version);

                                }
                            }
                            else if (libraryType == ComponentType.ctProduct_2100ST)
                            {
                                // Product types nest two levels: root, then subtype, then version,
                                // so subtype "A" with version "5.0" gives root\A\5.0.
                                dir = System.IO.Path.Combine(InstallInfo.EX2100STDirectory, ProductSubType);
                                dir = System.IO.Path.Combine(dir, Descriptor.Version);
                            }
                            else if (libraryType == ComponentType.ctProduct)
                            {
                                dir = System.IO.Path.Combine(InstallInfo.EX2100eDirectory, ProductSubType);
                                dir = System.IO.Path.Combine(dir, Descriptor.Version);
                            }
                            else if (libraryType == ComponentType.ctProduct_MarkSTAT)
                            {
                                dir = System.IO.Path.Combine(InstallInfo.MarkStatDirectory, ProductSubType);
                                dir = System.IO.Path.Combine(dir, Descriptor.Version);
                            }
                            else if (libraryType == ComponentType.ctProduct_LS2100e)
                            {
                                dir = System.IO.Path.Combine(InstallInfo.LS2100eDirectory, ProductSubType);
                                dir = System.IO.Path.Combine(dir, Descriptor.Version);
                            }
                            else if (libraryType == ComponentType.ctTiming)
                            {
                                // Directly set required directory to MarkVI directory, to avoid error 
                                // if downloadable is not installed.

                                dir = System.IO.Path.Combine(InstallInfo.MarkVIDirectory, Descriptor.Version);
                                
                                // Falls back to the MarkVI root itself when the versioned folder
                                // is absent.
                                if (!Directory.Exists(dir))
                                    dir = InstallInfo.MarkVIDirectory;
                                
                            }
                            else if (libraryType == ComponentType.ctTiming_MarkVIeS)
                            {
                                dir = System.IO.Path.Combine(InstallInfo.MarkVIeSDirectory, Descriptor.Version);
                            }

                            // Add required libraries
                            foreach (IBlockLibraryInfo req in requiredLibs)
                            {
                                // Each required library is referenced by its name under dir.
                                requiredParentDir = System.IO.Path.Combine(dir, req.Name);
                                LibraryContainer.Libraries.Reference(requiredParentDir);
                            }

                            // Add Checked Optional Libraries
                            foreach (ListViewItem item in m_OptionalLibrariesList.CheckedItems)
                            {
                                // Only checked items are referenced, by the text of their name
                                // column.
                                optionalParentDir = System.IO.Path.Combine(dir, item.Text);
                                // Add checked ones..
                                LibraryContainer.Libraries.Reference(optionalParentDir);
                            }
                        }
                        catch (GEException)
                        {
                            // Clean up
                            Sys.Libraries.Remove(Descriptor.Name);

                            // Re-throw ex
                            throw;
                        }
                    }
                }
                catch (GEException ex)
                {
                    // The error text is shown in a modal box owned by this page.
                    MessageBox.Show(this, ex.Message, GlobalResources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// The container's version is set first, so OptionalLibraries is read for the newly
        /// selected version. The columns and items are rebuilt from scratch on every change.
        /// </summary>
        private void comboBoxVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            LibraryContainer.ProductVersion = comboBoxVersion.Text;
            m_OptionalLibrariesList.Columns.Clear();
            m_OptionalLibrariesList.Items.Clear();

            m_OptionalLibrariesList.Columns.Add(GlobalResources.Name, 60, HorizontalAlignment.Left);
            m_OptionalLibrariesList.Columns.Add(GlobalResources.Description, 60, HorizontalAlignment.Left);

            try
            {
                ArrayList optlibs = LibraryContainer.OptionalLibraries;
                // A null list returns early, which skips the column resize below, so both columns
                // stay 60 wide.
                if (optlibs == null)
                    return;

                foreach (IBlockLibraryInfo req in optlibs)
                {
                    ListViewItem item = new ListViewItem(req.Name);
                    item.SubItems.Add(req.Description);
                    // Every optional library starts checked, so all of them are referenced unless
                    // the user unchecks some.
                    item.Checked = true;

                    m_OptionalLibrariesList.Items.Add(item);
                }
            }
            catch (GEException ex)
            {
                MessageBox.Show(this, ex.Message, GlobalResources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Update the listview column sizes
            foreach (ColumnHeader cHeader in m_OptionalLibrariesList.Columns)
            {
                // A width of -2 makes the ListView size each column to fit.
                cHeader.Width = -2;
            }
        }

		/// <summary>
		/// For physical libraries, the application text chooses which version list the descriptor
		/// loads, and the container's Application is set to match. Other types only reselect the
		/// latest of the versions already listed.
		/// </summary>
		private void comboBoxApplication_SelectedIndexChanged(object sender, EventArgs e)
		{
            ComponentType libraryType = Wizard.LibraryType;

                if (libraryType == ComponentType.ctPhysical)
                {
                    if (comboBoxApplication.Text == LibraryComponentUIResources.GeneralPurpose || comboBoxApplication.Text == LibraryComponentUIResources.WindPitch || comboBoxApplication.Text == ControllerApplication.Mark3.ToString())
                    {
                        if (comboBoxApplication.Text == LibraryComponentUIResources.WindPitch )
                        {
                            // InitVersions must run before Descriptor.Versions is read below.
                            Descriptor.InitVersions("WindPitch");
                            LibraryContainer.Application = ControllerApplication.WindPitch.ToString();
                        }
                        else if (comboBoxApplication.Text == ControllerApplication.Mark3.ToString ())
                        {
                            Descriptor.InitVersions("WindPitch2_5");
                            LibraryContainer.Application = ControllerApplication.Mark3.ToString();
                        }
                        else
                        {
                            Descriptor.InitVersions("MarkVIe");
                            LibraryContainer.Application = ControllerApplication.MarkVIe.ToString();
                        }
                        comboBoxVersion.Items.Clear();
                        foreach (string ver in Descriptor.Versions)
                    {
                            comboBoxVersion.Items.Add(ver);
                    }
                }
                    else
                    {
                        // Text other than the three known applications asks DeviceUtil for the
                        // versions that contain that application type.
                        string[] versions = Util.DeviceUtil.GetVersionsContainingApplicationType(comboBoxApplication.Text);
                        comboBoxVersion.Items.Clear();
                        foreach (string ver in versions)
                        {
                            comboBoxVersion.Items.Add(ver);
                        }
                    }
                }

                // Starts from the last index and moves to any later version. For the sorted items
                // {"10.0", "9.0"}, latest starts at 1, then moves to 0 because "10.0" is later.
                // Setting SelectedIndex raises the version handler, which refreshes the optional
                // libraries.
                if (comboBoxVersion.Items.Count > 0)
                {
                    // Picks the highest version by its numbers. The list is left unchanged when
                    // it is empty.
                    int latest = comboBoxVersion.Items.Count - 1;
                    for (int i = 0; i < comboBoxVersion.Items.Count; i++)
                        if (LibraryUpgradeWizard.CompareVersions(comboBoxVersion.Items[i].ToString(), comboBoxVersion.Items[latest].ToString()) > 0)
                            latest = i;
                    comboBoxVersion.SelectedIndex = latest;
                }
		}

        public ISystem Sys
        {
            get { return Wizard.Sys; }
        }

        public ILibraryComponentDescriptor Descriptor
        {
            get { return Wizard.Descriptor; }
        }

        /// <summary>
        /// Casts the base wizard field, so this page only works inside a LibraryComponentWizard.
        /// </summary>
        new public LibraryComponentWizard Wizard
        {
            get { return (LibraryComponentWizard)m_Wizard; }
            set { m_Wizard = value; }
        }

        /// <summary>
        /// The container lives on the wizard, so the page and the wizard share the same object.
        /// </summary>
        public ILibraryContainer LibraryContainer
        {
            get { return Wizard.LibraryContainer; }
            set { Wizard.LibraryContainer = value; }
        }
			
        /// <summary>
        /// Stepping back removes the library from the system by descriptor name and clears the
        /// wizard's container.
        /// </summary>
        public override void OnPrevPage()
        {
           if (LibraryContainer != null)
           {
               Sys.Libraries.Remove(Descriptor.Name);
           }

           LibraryContainer = null;
        }

		/// <summary>
		/// SelectionChangeCommitted fires only when the user picks an item, so SelectType's own
		/// SelectedIndex change does not re-enter this handler.
		/// </summary>
		private void comboBoxType_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			SelectType(comboBoxType.SelectedItem as string);
		}

		/// <summary>
		/// Finds the first product type whose description equals the text. It reselects that entry,
		/// reloads the versions, and pushes the product to the descriptor and the subtype to both
		/// the descriptor and the container.
		/// </summary>
		private void SelectType(string selectedType)
		{
			foreach (IProductTypeInfo product in ((IMultiProductComponentDescriptor)Descriptor).ProductTypesInfo )
			{
				if ( product.ProductDescription == selectedType)
				{
					if (comboBoxType.SelectedText != selectedType)
					{
						int index = comboBoxType.FindString(selectedType);
						if (index >= 0)
						{
							comboBoxType.SelectedIndex = index;
						}
					}

					comboBoxVersion.Items.Clear();
					foreach (string ver in product.Versions)
						comboBoxVersion.Items.Add(ver);

                    // The subtype is the last path segment of the product directory, so root\X
                    // gives "X".
                    ProductSubType = System.IO.Path.GetFileName(product.ProductDirectory);
					((IMultiProductComponentDescriptor)Descriptor).SetVersions (product);
					Descriptor.SubType = ProductSubType;
					LibraryContainer.LibrarySubType = ProductSubType;
	
					break;
				}
			}

			// When no description matched, the versions are left as they were and the latest of
			// them is reselected.
			if (comboBoxVersion.Items.Count > 0)
			{
				string latestVersion = comboBoxVersion.Items[0].ToString();
				foreach ( String ver in comboBoxVersion.Items )
				{
					if ( LibraryUpgradeWizard.CompareVersions(ver, latestVersion) > 0 )
						latestVersion = ver;
				}

				int index = comboBoxVersion.FindString(latestVersion);
				if (index >= 0)
				{
					comboBoxVersion.SelectedIndex = index;
				}
			}
		}

		/// <summary>
		/// Every product type's description goes into the type combo. Only the first one loads its
		/// versions and sets the descriptor's versions, ProductSubType and the container's subtype.
		/// </summary>
		private void PopulateProductInfo()
		{
			ComponentType libraryType = Wizard.LibraryType;

			bool bFirst = true;
			string firstType = "";

			comboBoxType.Items.Clear();
			comboBoxVersion.Items.Clear();
			if ((libraryType == ComponentType.ctProduct)||
				(libraryType == ComponentType.ctProduct_2100ST) |
				(libraryType == ComponentType.ctProduct_MarkSTAT) |
				(libraryType == ComponentType.ctProduct_LS2100e))
			{
				foreach (IProductTypeInfo product in ((IMultiProductComponentDescriptor)Descriptor).ProductTypesInfo)
				{
					comboBoxType.Items.Add(product.ProductDescription);

					if (bFirst)
					{
						firstType = product.ProductDescription;
						foreach (string ver in product.Versions)
							comboBoxVersion.Items.Add(ver);

						((IMultiProductComponentDescriptor)Descriptor).SetVersions (product);

                        ProductSubType = System.IO.Path.GetFileName(product.ProductDirectory);
                        Descriptor.SubType = ProductSubType;
                        LibraryContainer.LibrarySubType = System.IO.Path.GetFileName(product.ProductDirectory);

						bFirst = false;
					}
				}
			}

			// The first type is selected in code, which doesn't raise SelectionChangeCommitted, so
			// SelectType isn't called. Its data was already applied in the loop above.
			foreach (string type in comboBoxType.Items)
			{
				if (type == firstType)
				 comboBoxType.SelectedItem = type;
			}
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;

using QuataTro.Util;

namespace QuataTro.UI.Library
{
	/// <summary>
	/// The page for selecting newer versions in the LibraryUpgradeWizard.
	/// </summary>
	public class LibraryUpgradeWizardSelectNewerVersionPage : WizardPage
	{
		#region Constructor.

		/// <summary>
		/// Initializes a new instance of the LibraryUpgradeWizardSelectNewerVersionPage class.
		/// </summary>
		public LibraryUpgradeWizardSelectNewerVersionPage(LibraryUpgradeWizard wizard) : base(wizard)
		{
			//
			// Required for Windows Form Designer support
			InitializeComponent();
		
			// Sets the page's identifying name after InitializeComponent, which assigns the
			// designer name.
			Name = "SelectNewerVersionPage";
		}

		#endregion

		#region Component Designer generated code
		
		private System.Windows.Forms.Label m_IntroLabel;
		private System.Windows.Forms.ComboBox m_VersionsComboBox;
		private System.Windows.Forms.Label m_VersionLabel;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor
		/// </summary>
		private void InitializeComponent()
		{
			this.m_IntroLabel = new System.Windows.Forms.Label();
			this.m_VersionsComboBox = new System.Windows.Forms.ComboBox();
			this.m_VersionLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_IntroLabel
			// 
			this.m_IntroLabel.Location = new System.Drawing.Point(40, 32);
			this.m_IntroLabel.Name = "m_IntroLabel";
			this.m_IntroLabel.Size = new System.Drawing.Size(272, 32);
			this.m_IntroLabel.TabIndex = 0;
			this.m_IntroLabel.Text = "Select the newer version of the product upgrade.";
			// 
			// m_VersionsComboBox
			// 
			this.m_VersionsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_VersionsComboBox.Location = new System.Drawing.Point(144, 88);
			this.m_VersionsComboBox.Name = "m_VersionsComboBox";
			this.m_VersionsComboBox.Size = new System.Drawing.Size(121, 21);
			this.m_VersionsComboBox.TabIndex = 2;
			// 
			// m_VersionLabel
			// 
			this.m_VersionLabel.AutoSize = true;
			this.m_VersionLabel.Location = new System.Drawing.Point(80, 88);
			this.m_VersionLabel.Name = "m_VersionLabel";
			this.m_VersionLabel.Size = new System.Drawing.Size(45, 13);
			this.m_VersionLabel.TabIndex = 1;
			this.m_VersionLabel.Text = "Version:";
			this.m_VersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LibraryUpgradeWizardSelectNewerVersionPage
			// 
			this.Controls.Add(this.m_VersionLabel);
			this.Controls.Add(this.m_VersionsComboBox);
			this.Controls.Add(this.m_IntroLabel);
			this.Name = "LibraryUpgradeWizardSelectNewerVersionPage";
			this.Size = new System.Drawing.Size(384, 264);
			this.Load += new System.EventHandler(this.LibraryUpgradeWizardSelectNewerVersionPage_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Overridden Methods.

		/// <summary>
		/// Handles the load event of the form.
		/// </summary>
		private void LibraryUpgradeWizardSelectNewerVersionPage_Load(object sender, System.EventArgs e)
		{
			LibraryUpgradeWizard wizard = m_Wizard as LibraryUpgradeWizard;
			m_VersionsComboBox.DataSource = wizard.NewerVersions;
			// Preselects the last entry of NewerVersions; the array must not be empty, or the
			// index becomes -1 and throws.
			m_VersionsComboBox.Text = wizard.NewerVersions[wizard.NewerVersions.GetLength(0) - 1];

		}

		/// <summary>
		/// Called when the user tries to finish the wizard.
		/// </summary>
		/// <returns>True if the wizard is finished.</returns>
		public override bool OnFinish()
		{
			LibraryUpgradeWizard wizard = m_Wizard as LibraryUpgradeWizard;
			// The choice is stored on both Finish and Next, so the wizard gets the selected
			// version whichever way the user leaves this page.
			wizard.UpgradeVersion = m_VersionsComboBox.Text;

			return base.OnFinish ();
		}

		/// <summary>
		/// Called before the wizard progresses to the next page.
		/// </summary>
		/// <returns>True if the wizard can progress.</returns>
		public override bool OnNextPage()
		{
			LibraryUpgradeWizard wizard = m_Wizard as LibraryUpgradeWizard;
			wizard.UpgradeVersion = m_VersionsComboBox.Text;

			return base.OnNextPage ();
		}

		#endregion
	}
}

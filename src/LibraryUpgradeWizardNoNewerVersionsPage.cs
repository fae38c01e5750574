using System.Drawing;
using System.Windows.Forms;

using QuataTro.Util;

namespace QuataTro.UI.Library
{
	/// <summary>
	/// The page that displays information regarding no newer versions in the LibraryUpgradeWizard.
	/// </summary>
	public class LibraryUpgradeWizardNoNewerVersionsPage : WizardPage
	{
		#region Constructor.

		/// <summary>
		/// Initializes a new instance of the LibraryUpgradeWizardNoNewerVersionsPage class.
		/// </summary>
		public LibraryUpgradeWizardNoNewerVersionsPage(LibraryUpgradeWizard wizard) : base(wizard)
		{
			//
			// Required for Windows Form Designer support
			InitializeComponent();
		
			// Sets the page's identifying name after InitializeComponent, which assigns the
			// designer name.
			Name = "NoNewerVersionsPage";
		}

		#endregion

		#region Component Designer generated code
		
		private System.Windows.Forms.Label m_IntroLabel;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor
		/// </summary>
		private void InitializeComponent()
		{
			this.m_IntroLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_IntroLabel
			// 
			this.m_IntroLabel.Location = new System.Drawing.Point(40, 32);
			this.m_IntroLabel.Name = "m_IntroLabel";
			this.m_IntroLabel.Size = new System.Drawing.Size(272, 80);
			this.m_IntroLabel.TabIndex = 0;
			this.m_IntroLabel.Text = "There are no newer versions of the product installed on this computer. Please inst" +
				"all a newer version and try again.";
			// 
			// LibraryUpgradeWizardNoNewerVersionsPage
			// 
			this.Controls.Add(this.m_IntroLabel);
			this.Name = "LibraryUpgradeWizardNoNewerVersionsPage";
			this.Size = new System.Drawing.Size(384, 264);
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties.

		/// <summary>
		/// Gets the unique ID of the next page to physically display; -1 as there is no next page.
		/// </summary>
		public override int NextPage
		{
			get
			{
				// Returning -1 makes this page the last page of the wizard.
				return -1;
			}
		}

		#endregion
	}
}

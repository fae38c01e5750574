/*
 * First page of the library upgrade wizard: it shows a fixed welcome text and chooses the next
 * page by whether newer versions exist.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuataTro.Util;

namespace QuataTro.UI.Library
{
	/// <summary>
	/// Summary description for LibraryUpgradeWizardIntroPage.
	/// </summary>
	public class LibraryUpgradeWizardIntroPage : QuataTro.Util.WizardPage
	{
		private System.Windows.Forms.Label m_IntroLabel;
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
			this.m_IntroLabel.Text = "Welcome to the Library Version Upgrade wizard. This wizard will lead you through " +
				"the step necessary to upgrade your library configuration to use a newer version" +
				" of the product than the one currently configured.";

			// 
			// LibraryUpgradeWizardIntroPage
			// 
			this.Controls.Add(this.m_IntroLabel);
			this.Name = "LibraryUpgradeWizardIntroPage";
			this.Size = new System.Drawing.Size(384, 264);
			this.ResumeLayout(false);

		}
		public LibraryUpgradeWizardIntroPage(LibraryUpgradeWizard wizard) : base(wizard)
		{
			InitializeComponent();
		}
		public override string NextPageName
		{
			get
			{
				LibraryUpgradeWizard wizard=this.m_Wizard as LibraryUpgradeWizard;

				// An empty NewerVersions array leads to the no-newer-versions page.
				if(wizard.NewerVersions.GetLength(0) == 0)
					return "NoNewerVersionsPage";

				return "SelectNewerVersionPage";
			}
		}
	}
}

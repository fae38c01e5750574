// Stand-in for the host program's upgrade-on-open dialog (QuataTro.UI.Sys.UpgradeComponentOnOpenForm).
using System;
using System.Drawing;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.Util;

namespace QuataTro.UI.Sys
{
	/// <summary>
	/// Offers the installed versions when a component was saved with a version that is not installed.
	/// </summary>
	public class UpgradeComponentOnOpenForm : Form
	{
		private ComboBox m_Versions = new ComboBox();
		private Label m_Message = new Label();
		private Button m_OK = new Button();
		private string m_CurrentVersion;
		private string m_Application;
		private ComponentType m_ComponentType;
		private string m_ComponentTypeName;

		public UpgradeComponentOnOpenForm()
		{
			Text = "Upgrade";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(380, 140);
			m_Message.SetBounds(12, 12, 356, 52);
			Label label = new Label();
			label.Text = "Upgrade to version:";
			label.SetBounds(12, 72, 120, 20);
			m_Versions.DropDownStyle = ComboBoxStyle.DropDownList;
			m_Versions.SetBounds(140, 70, 120, 21);
			m_OK.Text = GlobalResources.OK;
			m_OK.DialogResult = DialogResult.OK;
			m_OK.SetBounds(212, 106, 75, 23);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(293, 106, 75, 23);
			Controls.AddRange(new Control[] { m_Message, label, m_Versions, m_OK, cancel });
			AcceptButton = m_OK;
			CancelButton = cancel;
		}

		public string CurrentVersion { set { m_CurrentVersion = value; } }
		public string SetApplication { set { m_Application = value; } }
		public ComponentType ComponentType { set { m_ComponentType = value; } }
		public string ComponentTypeName { set { m_ComponentTypeName = value; } }

		public string UpgradeVersion
		{
			get { return m_Versions.Text; }
		}

		/// <summary>
		/// Lists the installed versions of the product (the application's for a physical library), the latest chosen.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			m_Versions.Items.AddRange(InstallInfo.Versions(InstallInfo.ProductKey(m_ComponentType, m_Application)));
			m_Versions.SelectedIndex = m_Versions.Items.Count - 1;
			m_OK.Enabled = m_Versions.Items.Count > 0;
			m_Message.Text = String.Format("This {0} library was saved with version {1} of {2}, which is not installed. "
				+ "Choose an installed version to upgrade it to.", m_ComponentTypeName, m_CurrentVersion, m_Application);
			base.OnLoad(e);
		}
	}
}

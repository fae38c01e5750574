// Stand-in for the host program's upgrade-on-open dialog (QuataTro.UI.Sys.UpgradeComponentOnOpenForm).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.DocumentView;
using QuataTro.InternalInterfaces;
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
		private string m_CurrentVersion;
		private string m_Application;
		private ComponentType m_ComponentType;
		private string m_ComponentTypeName;

		public UpgradeComponentOnOpenForm()
		{
			Text = "Upgrade";
		}

		public string CurrentVersion { set { m_CurrentVersion = value; } }
		public string SetApplication { set { m_Application = value; } }
		public ComponentType ComponentType { set { m_ComponentType = value; } }
		public string ComponentTypeName { set { m_ComponentTypeName = value; } }

		public string UpgradeVersion
		{
			get { return m_Versions.Text; }
		}
	}
}

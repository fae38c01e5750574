// Stand-in for the framework's dialogs (QuataTro.Util): message box with own buttons, About, pick-a-thing list,
// password entry, and the how-to guide menu items.
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QuataTro.Automation;

namespace QuataTro.Util
{
	public class MessageBoxEx : Form
	{
		private Label m_Label = new Label();
		private FlowLayoutPanel m_Buttons = new FlowLayoutPanel();

		public MessageBoxEx()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 120);
			m_Label.Dock = DockStyle.Fill;
			m_Label.Padding = new Padding(12);
			m_Buttons.Dock = DockStyle.Bottom;
			m_Buttons.Height = 36;
			m_Buttons.FlowDirection = FlowDirection.RightToLeft;
			Controls.Add(m_Label);
			Controls.Add(m_Buttons);
		}

		public string MessageText
		{
			get { return m_Label.Text; }
			set { m_Label.Text = value; }
		}

		public MessageBoxIcon UserIcon
		{
			set
			{
				PictureBox picture = new PictureBox();
				picture.Dock = DockStyle.Left;
				picture.Width = 56;
				picture.SizeMode = PictureBoxSizeMode.CenterImage;
				picture.Image = (value == MessageBoxIcon.Error ? SystemIcons.Error : value == MessageBoxIcon.Warning ? SystemIcons.Warning
					: value == MessageBoxIcon.Question ? SystemIcons.Question : SystemIcons.Information).ToBitmap();
				if (value != MessageBoxIcon.None)
					Controls.Add(picture);
			}
		}

		public void AddButton(string text)
		{
			Button button = new Button();
			button.Text = text;
			button.DialogResult = m_Buttons.Controls.Count == 0 ? DialogResult.OK : DialogResult.Cancel;
			m_Buttons.Controls.Add(button);
			if (AcceptButton == null)
				AcceptButton = button;
		}
	}

	public class AboutDialog : Form
	{
		public AboutDialog(string productName, bool b1, bool b2)
		{
			Text = "About " + productName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 110);
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.Text = productName + Environment.NewLine + "Version " + Application.ProductVersion;
			Button ok = new Button();
			ok.Text = GlobalResources.OK;
			ok.DialogResult = DialogResult.OK;
			ok.Dock = DockStyle.Bottom;
			Controls.Add(label);
			Controls.Add(ok);
			AcceptButton = ok;
		}
	}

	/// <summary>
	/// A message above a list of items to pick from, with OK and Cancel.
	/// </summary>
	public class PickSomethingDialog : Form
	{
		public enum ViewModes { DetailView }
		public enum CheckBoxModes { NoCheckBoxes }

		private ListView m_List = new ListView();
		private Label m_Message = new Label();

		public PickSomethingDialog(string title, ViewModes viewMode, CheckBoxModes checkBoxMode, bool b)
		{
			Text = title;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 260);
			m_Message.Dock = DockStyle.Top;
			m_Message.Height = 40;
			m_List.Dock = DockStyle.Fill;
			m_List.View = View.Details;
			m_List.FullRowSelect = true;
			m_List.MultiSelect = false;
			m_List.HideSelection = false;
			m_List.Columns.Add("", 330);
			m_List.DoubleClick += delegate { DialogResult = DialogResult.OK; };
			Panel buttons = new Panel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 36;
			Button ok = new Button();
			ok.Text = GlobalResources.OK;
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(196, 6);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Location = new Point(278, 6);
			buttons.Controls.Add(ok);
			buttons.Controls.Add(cancel);
			Controls.Add(m_List);
			Controls.Add(m_Message);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public ListView.ListViewItemCollection ListViewItems
		{
			get { return m_List.Items; }
		}

		public string Message
		{
			set { m_Message.Text = value; }
		}

		/// <summary>
		/// Lists the items by their text and gives the one picked, or null on Cancel or with none selected.
		/// </summary>
		internal static object Pick(IWin32Window owner, string title, string message, IEnumerable items)
		{
			using (PickSomethingDialog dlg = new PickSomethingDialog(title, ViewModes.DetailView, CheckBoxModes.NoCheckBoxes, false))
			{
				dlg.Message = message;
				foreach (object item in items)
					dlg.ListViewItems.Add(item.ToString()).Tag = item;
				if (dlg.ShowDialog(owner) == DialogResult.OK)
					foreach (ListViewItem item in dlg.ListViewItems)
						if (item.Selected)
							return item.Tag;
			}
			return null;
		}
	}

	/// <summary>
	/// Asks for the password that the authorize request names; OK fills it in, Cancel cancels the request.
	/// </summary>
	public class EnterPasswordDialog : Form
	{
		private AuthorizeEventArgs m_Args;
		private TextBox m_Password = new TextBox();

		public EnterPasswordDialog(AuthorizeEventArgs e)
		{
			m_Args = e;
			Text = "Enter Password";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(300, 100);
			Label label = new Label();
			label.Text = "Password for " + e.ObjectName + ":";
			label.SetBounds(12, 12, 276, 18);
			m_Password.Name = "m_Password";
			m_Password.UseSystemPasswordChar = true;
			m_Password.SetBounds(12, 34, 276, 20);
			Button ok = new Button();
			ok.Text = GlobalResources.OK;
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(132, 66, 75, 23);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(213, 66, 75, 23);
			Controls.AddRange(new Control[] { label, m_Password, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		protected override void OnClosed(EventArgs e)
		{
			if (DialogResult == DialogResult.OK)
				m_Args.Password = m_Password.Text;
			else
				m_Args.Cancel = true;
			base.OnClosed(e);
		}
	}

	/// <summary>
	/// Adds one menu item per how-to guide file (Guides folder of the install tree) after the given item;
	/// choosing one opens the file with the system's opener.
	/// </summary>
	public class HowToGuides
	{
		public HowToGuides() {}

		public void InsertMenuItems(MenuItem parent, bool b1, bool b2, bool b3)
		{
			string dir = Path.Combine(InstallInfo.RootInstallDirectory, "Guides");
			if (!Directory.Exists(dir) || parent.Parent == null)
				return;
			string[] files = Directory.GetFiles(dir);
			Array.Sort(files, StringComparer.Ordinal);
			int index = parent.Index;
			foreach (string file in files)
			{
				string path = file;
				MenuItem item = new MenuItem(Path.GetFileNameWithoutExtension(file));
				item.Click += delegate
				{
					try
					{
						if (Environment.OSVersion.Platform == PlatformID.Unix)
							Process.Start("xdg-open", "\"" + path + "\"");
						else
							Process.Start(path);
					}
					catch (Exception ex)
					{
						ExceptionMessageBox.Show(ex);
					}
				};
				parent.Parent.MenuItems.Add(++index, item);
			}
		}
	}
}

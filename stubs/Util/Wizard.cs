// Stand-in for the framework's wizard (QuataTro.Util.Wizard, WizardPage) and its field validator (ValidatorEx).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuataTro.Util
{
	/// <summary>
	/// A dialog that shows one page at a time with Back, Next, Finish, Cancel and Help.
	/// </summary>
	public class Wizard : Form
	{
		protected Button m_FinishButton;
		protected Label labelTitle;
		private Button m_BackButton;
		private Button m_NextButton;
		private Button m_CancelButton;
		private Button m_HelpButton;
		private Panel m_PageArea;
		private HelpProvider m_HelpProvider = new HelpProvider();
		private List<WizardPage> m_Pages = new List<WizardPage>();
		private List<int> m_Visited = new List<int>();
		private int m_Current = -1;
		private bool m_ShowPageNumbering = true;

		public Wizard()
		{
			labelTitle = new Label();
			labelTitle.Dock = DockStyle.Top;
			labelTitle.Height = 32;
			labelTitle.Font = new Font(Font, FontStyle.Bold);
			labelTitle.TextAlign = ContentAlignment.MiddleLeft;
			m_PageArea = new Panel();
			m_PageArea.Dock = DockStyle.Fill;
			Panel buttons = new Panel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 40;
			m_HelpButton = AddButton(buttons, "&Help", 8);
			m_BackButton = AddButton(buttons, "< &Back", 120);
			m_NextButton = AddButton(buttons, "&Next >", 200);
			m_FinishButton = AddButton(buttons, "&Finish", 280);
			m_CancelButton = AddButton(buttons, "Cancel", 360);
			m_HelpButton.Click += delegate { OnHelp(); };
			m_BackButton.Click += delegate { GoBack(); };
			m_NextButton.Click += delegate { GoNext(); };
			m_FinishButton.Click += delegate { Finish(); };
			m_CancelButton.DialogResult = DialogResult.Cancel;
			CancelButton = m_CancelButton;
			Controls.Add(m_PageArea);
			Controls.Add(buttons);
			Controls.Add(labelTitle);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(494, 358);
		}

		private static Button AddButton(Panel panel, string text, int left)
		{
			Button button = new Button();
			button.Text = text;
			button.Location = new Point(left, 8);
			button.Size = new Size(75, 23);
			panel.Controls.Add(button);
			return button;
		}

		public Button NextOrFinishButton
		{
			get { return IsLastPage ? m_FinishButton : m_NextButton; }
		}

		public HelpProvider WizardHelpProvider
		{
			get { return m_HelpProvider; }
		}

		public bool ShowPageNumbering
		{
			set { m_ShowPageNumbering = value; }
		}

		public WizardPage CurrentPage
		{
			get { return m_Current >= 0 ? m_Pages[m_Current] : null; }
		}

		public void AddPage(WizardPage page)
		{
			page.Wizard = this;
			page.m_WizardIndex = m_Pages.Count;
			page.Dock = DockStyle.Fill;
			m_Pages.Add(page);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (m_Pages.Count > 0 && m_Current < 0)
				ShowPage(0);
		}

		private int NextIndex
		{
			get
			{
				WizardPage page = CurrentPage;
				string name = page.NextPageName;
				if (!String.IsNullOrEmpty(name))
					return m_Pages.FindIndex(delegate(WizardPage p) { return p.Name == name; });
				int next = page.NextPage;
				return next == -1 || next >= m_Pages.Count ? -1 : next;
			}
		}

		private bool IsLastPage
		{
			get { return m_Current < 0 || NextIndex < 0; }
		}

		private void ShowPage(int index)
		{
			m_Current = index;
			WizardPage page = m_Pages[index];
			labelTitle.Text = page.Title;
			if (m_ShowPageNumbering)
				labelTitle.Text += String.Format("  (page {0} of {1})", index + 1, m_Pages.Count);
			bool last = IsLastPage;
			m_BackButton.Enabled = m_Visited.Count > 0;
			m_NextButton.Enabled = !last;
			m_FinishButton.Enabled = last;
			AcceptButton = last ? m_FinishButton : m_NextButton;
			m_PageArea.Controls.Clear();
			m_PageArea.Controls.Add(page);
			page.DoDataExchange(false);
		}

		private void GoNext()
		{
			WizardPage page = CurrentPage;
			if (page == null || !page.DoDataExchange(true) || !page.OnNextPage())
				return;
			int next = NextIndex;
			if (next < 0)
				return;
			m_Visited.Add(m_Current);
			ShowPage(next);
		}

		private void GoBack()
		{
			if (m_Visited.Count == 0)
				return;
			CurrentPage.OnPrevPage();
			int previous = m_Visited[m_Visited.Count - 1];
			m_Visited.RemoveAt(m_Visited.Count - 1);
			ShowPage(previous);
		}

		private void Finish()
		{
			WizardPage page = CurrentPage;
			if (page != null && (!page.DoDataExchange(true) || !page.OnFinish()))
				return;
			if (!OnFinish())
				return;
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Closing other than by Finish (Cancel, Escape, the close box) cancels.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (!e.Cancel && DialogResult != DialogResult.OK)
				OnCancel();
		}

		protected virtual bool OnFinish()
		{
			return true;
		}

		protected virtual void OnCancel() {}

		protected virtual bool OnHelp()
		{
			return true;
		}
	}

	public class WizardPage : UserControl
	{
		protected Wizard m_Wizard;
		private string m_Title = "";

		public WizardPage() {}

		public WizardPage(Wizard wizard)
		{
			m_Wizard = wizard;
		}

		public Wizard Wizard
		{
			get { return m_Wizard; }
			set { m_Wizard = value; }
		}

		public string Title
		{
			get { return m_Title; }
			set { m_Title = value; }
		}

		/// <summary>
		/// Names the page that Next goes to; null leaves the choice to NextPage.
		/// </summary>
		public virtual string NextPageName
		{
			get { return null; }
		}

		/// <summary>
		/// Index of the page that Next goes to: the next one added, or -1 for none.
		/// </summary>
		public virtual int NextPage
		{
			get { return m_WizardIndex + 1; }
		}

		internal int m_WizardIndex;

		public virtual bool DoDataExchange(bool saveAndValidate)
		{
			return true;
		}

		public virtual bool OnFinish()
		{
			return true;
		}

		public virtual bool OnNextPage()
		{
			return true;
		}

		public virtual void OnPrevPage() {}
	}

	/// <summary>
	/// Checks the controls registered with it: a required control with empty text is invalid and gets
	/// the error provider's mark. The check also runs when a control is first shown, and on a wizard
	/// page its result enables the wizard's Next or Finish.
	/// </summary>
	public class ValidatorEx : Component
	{
		public enum ValidatorTypeEx { TextBox }

		private List<Control> m_Required = new List<Control>();
		private bool m_Enabled = true;
		private ErrorProvider m_ErrorProvider;

		public ValidatorEx() {}

		public bool Enabled { set { m_Enabled = value; } }
		public ErrorProvider ErrorProvider { set { m_ErrorProvider = value; } }
		public bool ValidateAllOnly { set { } }
		public bool ValidateArray { set { } }

		public int InvalidCount
		{
			get
			{
				int count = 0;
				foreach (Control control in m_Required)
				{
					bool invalid = m_Enabled && control.Text.Length == 0;
					if (invalid)
						count++;
					if (m_ErrorProvider != null)
						m_ErrorProvider.SetError(control, invalid ? "A value is required." : "");
				}
				return count;
			}
		}

		public void SetMaxValue(Control control, string value) {}
		public void SetMinValue(Control control, string value) {}

		public void SetRequired(Control control, bool required)
		{
			m_Required.Remove(control);
			if (required)
			{
				m_Required.Add(control);
				control.HandleCreated += delegate
				{
					Wizard wizard = control.FindForm() as Wizard;
					int count = InvalidCount;
					if (wizard != null)
						wizard.NextOrFinishButton.Enabled = count == 0;
				};
			}
		}

		public void SetValidatorType(Control control, ValidatorTypeEx type) {}
	}
}

// Stand-in for the printing library's print dialog (QuataTro.Util.Printing): builds the printout, lays it out
// on pages, draws each page with its footer into a bitmap and shows the sections, the table of contents and the
// pages as a preview. The printer itself is a device and is not rebuilt.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace QuataTro.Util.Printing
{
	public class PrintGenericDialog : Form
	{
		private PrintProfile m_Profile;
		private PrintManager m_Manager;
		private TreeView m_Outline = new TreeView();
		private PictureBox m_Preview = new PictureBox();

		public event BuildPrintoutHandler BuildPrintoutContent;
		public event EventHandler UpdateFooter;

		public PrintGenericDialog()
		{
			Text = "Print Preview";
			Size = new Size(1000, 720);
			StartPosition = FormStartPosition.CenterScreen;
			Button close = new Button();
			close.Text = "Close";
			close.DialogResult = DialogResult.Cancel;
			close.Dock = DockStyle.Bottom;
			CancelButton = close;
			m_Outline.Dock = DockStyle.Left;
			m_Outline.Width = 260;
			m_Outline.HideSelection = false;
			m_Outline.AfterSelect += delegate(object sender, TreeViewEventArgs e)
			{
				if (e.Node.Tag != null)
					m_Preview.Image = ((PrintPage)e.Node.Tag).m_Image;
			};
			m_Preview.Dock = DockStyle.Fill;
			m_Preview.SizeMode = PictureBoxSizeMode.Zoom;
			m_Preview.BackColor = Color.DimGray;
			Controls.Add(m_Preview);
			Controls.Add(m_Outline);
			Controls.Add(close);
			InitPrintout(null);
		}

		public PrintProfile ActiveProfile { get { return m_Profile; } }
		public PrintFooter Footer { get { return m_Manager.Footer; } }
		public PrintManager Manager { get { return m_Manager; } }

		/// <summary>
		/// Starts a new printout with the default profile.
		/// </summary>
		public void InitPrintout(object printout)
		{
			m_Manager = new PrintManager();
			LoadProfile(new PrintProfile());
		}

		/// <summary>
		/// Makes the profile the active one and lays out the paper by it: letter size, turned when landscape.
		/// </summary>
		public void LoadProfile(PrintProfile profile)
		{
			m_Profile = profile;
			Size paper = profile.IsLandscape ? new Size(1100, 850) : new Size(850, 1100);
			Margins margins = new Margins((int)(profile.MarginLeft * 100 + 0.5f), (int)(profile.MarginRight * 100 + 0.5f),
				(int)(profile.MarginTop * 100 + 0.5f), (int)(profile.MarginBottom * 100 + 0.5f));
			PrintPaperSettings settings = m_Manager.Settings.PaperSettings;
			settings.PaperRectangle = new Rectangle(Point.Empty, paper);
			settings.Margins = margins;
			settings.AdjustedMargins = Rectangle.FromLTRB(margins.Left, margins.Top, paper.Width - margins.Right,
				paper.Height - margins.Bottom - PrintFooter.Height);
		}

		/// <summary>
		/// Raises BuildPrintoutContent; then, section by section, runs PrePrint of the targets and Paginate of the
		/// panels and numbers the pages; then draws every page.
		/// </summary>
		public void BuildPrintout()
		{
			m_Manager.InformationContext = Graphics.FromImage(new Bitmap(1, 1));
			if (BuildPrintoutContent != null)
				BuildPrintoutContent(this, m_Manager);
			ArrayList pages = new ArrayList();
			foreach (PrintSection section in m_Manager.Sections)
			{
				m_Manager.CurrentSection = section;
				foreach (IPrintable target in section.Targets)
					target.PrePrint(m_Manager);
				foreach (PrintPanel panel in section.Panels)
					panel.Paginate(m_Manager);
				foreach (PrintPage page in section.Pages)
				{
					pages.Add(page);
					page.PageNumber = pages.Count;
				}
			}
			for (int i = 0; i < pages.Count; i++)
				DrawPage((PrintPage)pages[i], i == pages.Count - 1);
		}

		/// <summary>
		/// Draws the page into its bitmap, one unit a pixel: the panels, then the footer that UpdateFooter fills.
		/// </summary>
		private void DrawPage(PrintPage page, bool last)
		{
			Rectangle paper = m_Manager.Settings.PaperSettings.PaperRectangle;
			page.m_Image = new Bitmap(paper.Width, paper.Height);
			using (Graphics g = Graphics.FromImage(page.m_Image))
			{
				g.Clear(Color.White);
				m_Manager.PrintContext = g;
				m_Manager.CurrentSection = page.Section;
				m_Manager.IsLastPage = last;
				Footer.LastPagePrinted = page;
				if (UpdateFooter != null)
					UpdateFooter(this, EventArgs.Empty);
				foreach (PrintPanel panel in page.Panels)
					panel.Print(m_Manager, page);
				PrintFooter f = Footer;
				string[] cells = { "Customer", f.Customer, "Site", f.Site, "Last modified", f.LastModified, "Printed",
					f.PrintDate, "Revision", f.ToolboxRevision, "Sheet", f.Sheet, "Continued", f.Continued };
				Rectangle area = m_Manager.Settings.PaperSettings.AdjustedMargins;
				float width = area.Width * 2f / cells.Length;
				StringFormat format = new StringFormat(StringFormatFlags.LineLimit);
				for (int i = 0; i < cells.Length; i += 2)
				{
					RectangleF cell = new RectangleF(area.Left + width * i / 2, area.Bottom + 10, width, PrintFooter.Height - 10);
					g.DrawRectangle(Pens.Black, cell.X, cell.Y, cell.Width, cell.Height);
					g.DrawString(cells[i], PrintPanel.TextFont, Brushes.Gray, cell.X + 3, cell.Y + 3);
					g.DrawString(cells[i + 1], PrintPanel.BoldFont, Brushes.Black,
						RectangleF.FromLTRB(cell.X + 3, cell.Y + 20, cell.Right - 3, cell.Bottom), format);
				}
				format.Dispose();
				m_Manager.PrintContext = null;
			}
		}

		/// <summary>
		/// Builds the printout and shows it: each section with its pages, the table of contents nested by its
		/// indents; choosing a page or an entry shows that page.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			BuildPrintout();
			foreach (PrintSection section in m_Manager.Sections)
			{
				TreeNode node = m_Outline.Nodes.Add(section.Code + "  " + section.Title);
				foreach (PrintPage page in section.Pages)
					node.Nodes.Add(string.Format("Sheet {0:0000}", page.PageNumber)).Tag = page;
			}
			ArrayList parents = new ArrayList();
			parents.Add(m_Outline.Nodes.Add("Contents"));
			foreach (PrintTableOfContents.Entry entry in m_Manager.TOC.Entries)
			{
				int level = Math.Min(entry.Level, parents.Count - 1);
				TreeNode node = ((TreeNode)parents[level]).Nodes.Add(entry.Heading);
				IList pages = m_Manager.XRefs.PagesOf(entry.Target);
				node.Tag = pages.Count > 0 ? pages[0] : null;
				parents.RemoveRange(level + 1, parents.Count - level - 1);
				parents.Add(node);
			}
			m_Outline.ExpandAll();
			if (m_Outline.Nodes[0].Nodes.Count > 0)
				m_Outline.SelectedNode = m_Outline.Nodes[0].Nodes[0];
			base.OnLoad(e);
		}
	}
}

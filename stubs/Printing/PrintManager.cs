// Stand-in for the framework's printing library (QuataTro.Util.Printing): the print job (PrintManager) with its
// sections, pages and panels, table of contents, cross references, footer and the paper the profile gives.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;

namespace QuataTro.Util.Printing
{
	public delegate void BuildPrintoutHandler(object sender, PrintManager manager);

	public class PrintProfile
	{
		public PrintProfile()
		{
			MarginLeft = MarginTop = MarginRight = MarginBottom = 0.5f;
		}

		public bool IsLandscape { get; set; }
		public float MarginLeft { get; set; }
		public float MarginTop { get; set; }
		public float MarginRight { get; set; }
		public float MarginBottom { get; set; }
	}

	public class PrintFooter
	{
		/// <summary>
		/// The height of the footer band under the printable area, in hundredths of an inch.
		/// </summary>
		public const int Height = 70;

		public string Title { get; set; }
		public string BuildMajorRevision { get; set; }
		public string BuildMinorRevision { get; set; }
		public string Continued { get; set; }
		public string Customer { get; set; }
		public string DMNumber { get; set; }
		public string DWG { get; set; }
		public string Engineer { get; set; }
		public string LastModified { get; set; }
		public string MachineSize { get; set; }
		public string ModuleRevision { get; set; }
		public string PrintDate { get; set; }
		public string ProcessApplication { get; set; }
		public string Requisition { get; set; }
		public string SerialNumber { get; set; }
		public string Sheet { get; set; }
		public string ShopOrderNumber { get; set; }
		public string Site { get; set; }
		public string Software { get; set; }
		public string ToolboxRevision { get; set; }
		public PrintPage LastPagePrinted { get; set; }
	}

	public interface IPrintMiscData {}

	public interface IPrintable
	{
		void PrePrint(IPrintManager c);
	}

	public interface IPrintManager
	{
		Graphics PrintContext { get; }
		Graphics InformationContext { get; }
		PrintFooter Footer { get; }
		PrintXRefMap XRefs { get; }
		object ShapeFactory { get; }
		IPrintMiscData MiscData { get; }
		PrintSection CurrentSection { get; }
		PrintPage CurrentPage { get; }
		PrintTableOfContents TOC { get; }
		PrintSettings Settings { get; }
	}

	/// <summary>
	/// The paper in hundredths of an inch; AdjustedMargins is the printable area inside the margins, above the footer.
	/// </summary>
	public class PrintPaperSettings
	{
		public Rectangle AdjustedMargins { get; set; }
		public Rectangle PaperRectangle { get; set; }
		public Margins Margins { get; set; }
	}

	public class PrintSettings
	{
		private PrintPaperSettings m_Paper = new PrintPaperSettings();

		public PrintPaperSettings PaperSettings { get { return m_Paper; } }
	}

	/// <summary>
	/// The entries of the table of contents; an entry's level is the number of Indent calls not yet undone.
	/// </summary>
	public class PrintTableOfContents
	{
		public class Entry
		{
			public string Heading;
			public string Description;
			public object Target;
			public int Level;
		}

		private ArrayList m_Entries = new ArrayList();
		private int m_Level;

		public IList Entries { get { return m_Entries; } }

		public void AddEntry(string heading, string description, object target)
		{
			Entry entry = new Entry();
			entry.Heading = heading;
			entry.Description = description;
			entry.Target = target;
			entry.Level = m_Level;
			m_Entries.Add(entry);
		}

		public void Indent() { m_Level++; }
		public void UnIndent() { m_Level--; }
	}

	public class PrintManager : IPrintManager
	{
		private ArrayList m_Sections = new ArrayList();
		private PrintSection m_CurrentSection;
		private PrintFooter m_Footer = new PrintFooter();
		private PrintXRefMap m_XRefs = new PrintXRefMap();
		private PrintTableOfContents m_TOC = new PrintTableOfContents();
		private PrintSettings m_Settings = new PrintSettings();

		public object ShapeFactory { get; set; }
		public IPrintMiscData MiscData { get; set; }
		public IList Sections { get { return m_Sections; } }
		public Graphics PrintContext { get; set; }
		public Graphics InformationContext { get; set; }
		public PrintFooter Footer { get { return m_Footer; } }
		public PrintXRefMap XRefs { get { return m_XRefs; } }
		public PrintTableOfContents TOC { get { return m_TOC; } }
		public PrintSettings Settings { get { return m_Settings; } }
		public bool IsLastPage { get; set; }

		/// <summary>
		/// The section being worked on; while the content is built, the last one added.
		/// </summary>
		public PrintSection CurrentSection
		{
			get { return m_CurrentSection ?? (m_Sections.Count > 0 ? (PrintSection)m_Sections[m_Sections.Count - 1] : null); }
			internal set { m_CurrentSection = value; }
		}

		public PrintPage CurrentPage
		{
			get
			{
				PrintSection section = CurrentSection;
				return section != null && section.Pages.Count > 0 ? (PrintPage)section.Pages[section.Pages.Count - 1] : null;
			}
		}
	}

	/// <summary>
	/// A part of the printout: its targets make its panels (PrePrint), the panels fill its pages (Paginate).
	/// </summary>
	public class PrintSection
	{
		private ArrayList m_Targets = new ArrayList();
		private ArrayList m_Panels = new ArrayList();
		private ArrayList m_Pages = new ArrayList();

		public PrintSection(string code, string title, string description, PrintManager manager)
			: this(code, title, description, null, manager) {}

		public PrintSection(string code, string title, string description, PrintSection parent, PrintManager manager)
		{
			Code = code;
			Title = title;
			Description = description;
		}

		public string Code { get; private set; }
		public string Title { get; private set; }
		public string Description { get; private set; }
		public IList Targets { get { return m_Targets; } }
		public IList Panels { get { return m_Panels; } }
		public IList Pages { get { return m_Pages; } }
	}

	public enum PrintOrientation { Portrait }

	public class PrintPage
	{
		private ArrayList m_Panels = new ArrayList();
		internal Bitmap m_Image;

		public PrintPage(PrintSection section, PrintOrientation orientation, bool b)
		{
			Section = section;
		}

		public PrintSection Section { get; private set; }
		public IList Panels { get { return m_Panels; } }
		public int PageNumber { get; internal set; }
	}

	/// <summary>
	/// A part of a page. Location is relative to the printable area; by default a panel goes below the panels
	/// already on the current page, or on a new page when it does not fit there.
	/// </summary>
	public class PrintPanel
	{
		internal static readonly Font TextFont = new Font(FontFamily.GenericSansSerif, 12f, GraphicsUnit.Pixel);
		internal static readonly Font BoldFont = new Font(TextFont, FontStyle.Bold);
		internal static readonly Font TitleFont = new Font(FontFamily.GenericSansSerif, 22f, FontStyle.Bold, GraphicsUnit.Pixel);

		public PointF Location { get; set; }
		public SizeF Extent { get; set; }

		public virtual void Paginate(IPrintManager c)
		{
			Location = new PointF(0, Top(c, Extent.Height));
			c.CurrentPage.Panels.Add(this);
		}

		public virtual void Print(IPrintManager c, PrintPage pg) {}

		protected void AddTo(IPrintManager c, float height)
		{
			Extent = new SizeF(Area(c).Width, height);
			c.CurrentSection.Panels.Add(this);
		}

		protected static RectangleF Area(IPrintManager c)
		{
			return c.Settings.PaperSettings.AdjustedMargins;
		}

		/// <summary>
		/// The free top of the current page for a panel of the height, on a new page when it does not fit.
		/// </summary>
		protected static float Top(IPrintManager c, float height)
		{
			float y = 0;
			if (c.CurrentPage != null)
				foreach (PrintPanel panel in c.CurrentPage.Panels)
					y = Math.Max(y, panel.Location.Y + panel.Extent.Height);
			if (c.CurrentPage == null || y > 0 && y + height > Area(c).Height)
			{
				c.CurrentSection.Pages.Add(new PrintPage(c.CurrentSection, PrintOrientation.Portrait, false));
				y = 0;
			}
			return y;
		}
	}

	/// <summary>
	/// The pages on which each symbol appears, in the order they were added.
	/// </summary>
	public class PrintXRefMap
	{
		private Hashtable m_Pages = new Hashtable();

		public void AddSymbol(object symbol, PrintPage page, Point location)
		{
			ArrayList pages = (ArrayList)m_Pages[symbol];
			if (pages == null)
				m_Pages[symbol] = pages = new ArrayList();
			if (!pages.Contains(page))
				pages.Add(page);
		}

		public IList PagesOf(object symbol)
		{
			return (IList)m_Pages[symbol] ?? new ArrayList();
		}
	}
}

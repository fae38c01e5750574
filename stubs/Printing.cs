// Stand-in for the framework's printing library (QuataTro.Util.Printing), the diagram editor's printer
// (BlockwarePrinter, QuataTro.UI.BlockwareEditor) and the shape drawing factory (QuataTro.GraphicView).
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.UI.BlockwareEditor;

namespace QuataTro.Util.Printing
{
	public delegate void BuildPrintoutHandler(object sender, PrintManager manager);

	public class PrintProfile
	{
		public bool IsLandscape { get; set; }
		public float MarginLeft { get; set; }
		public float MarginTop { get; set; }
		public float MarginRight { get; set; }
		public float MarginBottom { get; set; }
	}

	public class PrintFooter
	{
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

	public class PrintTableOfContents
	{
		public void AddEntry(string heading, string description, object target) {}
		public void Indent() {}
		public void UnIndent() {}
	}

	public class PrintManager : IPrintManager
	{
		private ArrayList m_Sections = new ArrayList();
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

		public PrintSection CurrentSection
		{
			get { return m_Sections.Count > 0 ? (PrintSection)m_Sections[m_Sections.Count - 1] : null; }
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

		public PrintPage(PrintSection section, PrintOrientation orientation, bool b) {}

		public IList Panels { get { return m_Panels; } }
		public int PageNumber { get; set; }
	}

	public class PrintPanel
	{
		public PrintPanel() {}

		public PointF Location { get; set; }
		public SizeF Extent { get; set; }
		public virtual void Paginate(IPrintManager c) {}
		public virtual void Print(IPrintManager c, PrintPage pg) {}
	}

	public class PrintXRefMap
	{
		public void AddSymbol(object symbol, PrintPage page, Point location) {}
	}

	public class PrintHelperSectionTitle
	{
		private string m_Heading;
		private string m_Description;

		public PrintHelperSectionTitle(string heading, string description, string s3, bool b)
		{
			m_Heading = heading;
			m_Description = description;
		}

		public string Heading { get { return m_Heading; } }
		public string Description { get { return m_Description; } }
		public void PrePrint(IPrintManager c) {}
	}

	public class PrintHelperWhitespace
	{
		public PrintHelperWhitespace(float height, bool b) {}
		public void PrePrint(IPrintManager c) {}
	}

	public class PrintHelperSimpleTable
	{
		private ArrayList[] m_Data;

		public PrintHelperSimpleTable(string columns, bool b)
		{
			m_Data = new ArrayList[columns.Split(';').Length];
			for (int i = 0; i < m_Data.Length; i++)
				m_Data[i] = new ArrayList();
		}

		public float[] Widths { get; set; }
		public ArrayList[] Data { get { return m_Data; } }
		public void PrePrint(IPrintManager c) {}
	}

	public class PrintComponentTableOfContents
	{
		public PrintComponentTableOfContents(PrintTableOfContents toc) {}
	}

	public class PrintGenericDialog : Form
	{
		private PrintProfile m_Profile = new PrintProfile();
		private PrintManager m_Manager = new PrintManager();

		public event BuildPrintoutHandler BuildPrintoutContent;
		public event EventHandler UpdateFooter;

		public PrintGenericDialog() {}

		public void InitPrintout(object printout) {}
		public PrintProfile ActiveProfile { get { return m_Profile; } }
		public void LoadProfile(PrintProfile profile) {}
		public PrintFooter Footer { get { return m_Manager.Footer; } }
		public PrintManager Manager { get { return m_Manager; } }
	}

	public class BlockwareDiagramData
	{
		public int SheetCount { get; set; }
	}

	public class BlockwarePrinter
	{
		private BlockwareEditorControl m_Editor = new BlockwareEditorControl();
		private BlockwareDiagramData m_Data = new BlockwareDiagramData();

		public BlockwarePrinter() {}

		public void LoadDiagram(ILibraryContainer lib, IUserBlock block, Graphics dc, PrintFooter footer, string sourceLib,
			PrintXRefMap xrefs, bool b, QuataTro.GraphicView.Interfaces.IShapeCustomDrawFactory factory) {}

		public BlockwareEditorControl Editor { get { return m_Editor; } }
		public BlockwareDiagramData Data { get { return m_Data; } }
		public void Print(Graphics dc, int sheet, Rectangle paperRectangle, Margins margins) {}
		public void GetCrossReferences(PrintPage page, int sheet) {}
	}
}

namespace QuataTro.UI.BlockwareEditor
{
	public class BlockwareEditorControl : UserControl
	{
		private BlockwareBAL m_BAL = new BlockwareBAL();

		public static void InitializeDiagramDataTypes() {}

		public BlockwareBAL BAL { get { return m_BAL; } }
	}

	public class BlockwareBAL
	{
		private ArrayList m_Pages = new ArrayList();

		public void SetXRefMap(QuataTro.Util.Printing.PrintXRefMap map) {}
		public IList PrintPages { get { return m_Pages; } }
	}
}

namespace QuataTro.GraphicView.Interfaces
{
	public interface IShapeCustomDrawFactory {}
}

namespace QuataTro.GraphicView.Shapes
{
	public class ShapeCustomDrawFactory : QuataTro.GraphicView.Interfaces.IShapeCustomDrawFactory
	{
		public ShapeCustomDrawFactory() {}
	}
}

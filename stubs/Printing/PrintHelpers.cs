// Stand-in for the printing library's helpers (QuataTro.Util.Printing): panels that print a section title,
// whitespace, a simple table and the table of contents.
using System;
using System.Collections;
using System.Drawing;

namespace QuataTro.Util.Printing
{
	public class PrintHelperSectionTitle : PrintPanel, IPrintable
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

		public void PrePrint(IPrintManager c)
		{
			AddTo(c, 60);
		}

		/// <summary>
		/// Places the title and records its page, the one the table of contents gives for it.
		/// </summary>
		public override void Paginate(IPrintManager c)
		{
			base.Paginate(c);
			c.XRefs.AddSymbol(this, c.CurrentPage, Point.Empty);
		}

		public override void Print(IPrintManager c, PrintPage pg)
		{
			RectangleF area = Area(c);
			float y = area.Top + Location.Y;
			c.PrintContext.DrawString(m_Heading, TitleFont, Brushes.Black, area.Left, y);
			c.PrintContext.DrawString(m_Description, TextFont, Brushes.Black, area.Left, y + 30);
			c.PrintContext.DrawLine(Pens.Black, area.Left, y + 52, area.Right, y + 52);
		}
	}

	public class PrintHelperWhitespace : PrintPanel, IPrintable
	{
		private float m_Height;

		/// <summary>
		/// Blank space of the height in inches.
		/// </summary>
		public PrintHelperWhitespace(float height, bool b)
		{
			m_Height = height;
		}

		public void PrePrint(IPrintManager c)
		{
			AddTo(c, m_Height * 100);
		}
	}

	/// <summary>
	/// Columns of text under a header row, as wide as their Widths weigh; the rows go on as many pages as they
	/// need, each page with the header row.
	/// </summary>
	public class PrintHelperSimpleTable : PrintPanel, IPrintable
	{
		private const float RowHeight = 20;
		private string[] m_Columns;
		private ArrayList[] m_Data;
		private Hashtable m_Slices = new Hashtable();

		public PrintHelperSimpleTable(string columns, bool b)
		{
			m_Columns = columns.Split(';');
			m_Data = new ArrayList[m_Columns.Length];
			Widths = new float[m_Columns.Length];
			for (int i = 0; i < m_Data.Length; i++)
			{
				m_Data[i] = new ArrayList();
				Widths[i] = 1;
			}
		}

		public float[] Widths { get; set; }
		public ArrayList[] Data { get { return m_Data; } }

		private int RowCount
		{
			get
			{
				int count = 0;
				foreach (ArrayList column in m_Data)
					count = Math.Max(count, column.Count);
				return count;
			}
		}

		public void PrePrint(IPrintManager c)
		{
			AddTo(c, (RowCount + 1) * RowHeight);
		}

		/// <summary>
		/// Puts as many rows as fit on the current page, and the rest on the pages after it.
		/// </summary>
		public override void Paginate(IPrintManager c)
		{
			int row = 0;
			do
			{
				float y = Top(c, 2 * RowHeight);
				int count = Math.Min(RowCount - row, (int)((Area(c).Height - y) / RowHeight) - 1);
				Location = new PointF(0, y);
				Extent = new SizeF(Extent.Width, (count + 1) * RowHeight);
				m_Slices[c.CurrentPage] = new int[] { row, count, (int)y };
				c.CurrentPage.Panels.Add(this);
				row += count;
			}
			while (row < RowCount);
		}

		public override void Print(IPrintManager c, PrintPage pg)
		{
			int[] slice = (int[])m_Slices[pg];
			RectangleF area = Area(c);
			float total = 0;
			foreach (float width in Widths)
				total += width;
			float x = area.Left;
			for (int column = 0; column < m_Columns.Length; column++)
			{
				RectangleF cell = new RectangleF(x, area.Top + slice[2], area.Width * Widths[column] / total, RowHeight);
				c.PrintContext.FillRectangle(Brushes.Gainsboro, cell);
				Cell(c.PrintContext, m_Columns[column], BoldFont, cell);
				for (int row = slice[0]; row < slice[0] + slice[1]; row++)
				{
					cell.Offset(0, RowHeight);
					Cell(c.PrintContext, row < m_Data[column].Count ? Convert.ToString(m_Data[column][row]) : "", TextFont, cell);
				}
				x += cell.Width;
			}
		}

		private static void Cell(Graphics g, string text, Font font, RectangleF cell)
		{
			g.DrawRectangle(Pens.Gray, cell.X, cell.Y, cell.Width, cell.Height);
			g.DrawString(text, font, Brushes.Black, RectangleF.Inflate(cell, -4, -2));
		}
	}

	/// <summary>
	/// The table of contents: a title, then each entry indented by its level, with the sheet its target is on.
	/// </summary>
	public class PrintComponentTableOfContents : IPrintable
	{
		private PrintTableOfContents m_TOC;

		public PrintComponentTableOfContents(PrintTableOfContents toc)
		{
			m_TOC = toc;
		}

		public void PrePrint(IPrintManager c)
		{
			PrintHelperSimpleTable table = new PrintHelperSimpleTable("Contents;Description;Sheet", false);
			table.Widths = new float[] { 3f, 5f, 1f };
			foreach (PrintTableOfContents.Entry entry in m_TOC.Entries)
			{
				IList pages = c.XRefs.PagesOf(entry.Target);
				table.Data[0].Add(new string(' ', 6 * entry.Level) + entry.Heading);
				table.Data[1].Add(entry.Description);
				table.Data[2].Add(pages.Count > 0 ? ((PrintPage)pages[0]).PageNumber.ToString("0000") : "");
			}
			new PrintHelperSectionTitle("Table of Contents", "", "", true).PrePrint(c);
			table.PrePrint(c);
		}
	}
}

// Stand-in for the diagram editor's printer (BlockwarePrinter, with the editor control and its business layer,
// QuataTro.UI.BlockwareEditor) and the shape drawing factory (QuataTro.GraphicView).
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.UI.BlockwareEditor;

namespace QuataTro.Util.Printing
{
	public class BlockwareDiagramData
	{
		public int SheetCount { get; set; }
	}

	/// <summary>
	/// Prints a user block's diagram: its inner blocks, two by three on each sheet, each a box with its name and
	/// type, inputs on the left and outputs on the right; a connected pin shows its connection and the other
	/// sheets where the connected variable appears.
	/// </summary>
	public class BlockwarePrinter
	{
		private const int Columns = 2, BlocksPerSheet = 6;
		private BlockwareEditorControl m_Editor = new BlockwareEditorControl();
		private BlockwareDiagramData m_Data = new BlockwareDiagramData();
		private IUserBlock m_Block;
		private ArrayList m_Blocks = new ArrayList();

		public BlockwareEditorControl Editor { get { return m_Editor; } }
		public BlockwareDiagramData Data { get { return m_Data; } }

		/// <summary>
		/// Loads the block's diagram; a block the user may not read gives no sheets.
		/// </summary>
		public void LoadDiagram(ILibraryContainer lib, IUserBlock block, Graphics dc, PrintFooter footer, string sourceLib,
			PrintXRefMap xrefs, bool b, QuataTro.GraphicView.Interfaces.IShapeCustomDrawFactory factory)
		{
			m_Block = block;
			m_Editor.BAL.SetXRefMap(xrefs);
			m_Blocks.Clear();
			m_Data.SheetCount = 0;
			if (block.Protection.CanAccess(AccessRight.Read, false))
			{
				foreach (IBlock inner in block.Blocks)
					m_Blocks.Add(inner);
				m_Data.SheetCount = Math.Max(1, (m_Blocks.Count + BlocksPerSheet - 1) / BlocksPerSheet);
			}
		}

		private IList SheetBlocks(int sheet)
		{
			int first = sheet * BlocksPerSheet;
			return m_Blocks.GetRange(first, Math.Min(BlocksPerSheet, m_Blocks.Count - first));
		}

		/// <summary>
		/// Records the page of the sheet for every variable that a pin on the sheet connects to.
		/// </summary>
		public void GetCrossReferences(PrintPage page, int sheet)
		{
			foreach (IBlock block in SheetBlocks(sheet))
				foreach (IVariable pin in block.SymbolList)
					if (pin.Connection.Length > 0)
						m_Editor.BAL.XRefMap.AddSymbol(pin.RootVariable, page, Point.Empty);
		}

		public void Print(Graphics dc, int sheet, Rectangle paperRectangle, Margins margins)
		{
			RectangleF area = Rectangle.FromLTRB(paperRectangle.Left + margins.Left, paperRectangle.Top + margins.Top,
				paperRectangle.Right - margins.Right, paperRectangle.Bottom - margins.Bottom - PrintFooter.Height);
			dc.DrawString(string.Format("{0}: {1}    (diagram sheet {2} of {3})", m_Block.Name, m_Block.Description,
				sheet + 1, m_Data.SheetCount), PrintPanel.TitleFont, Brushes.Black, area.Left, area.Top);
			dc.DrawRectangle(Pens.Black, area.Left, area.Top + 40, area.Width, area.Height - 40);
			float width = area.Width / Columns, height = (area.Height - 40) / (BlocksPerSheet / Columns);
			IList blocks = SheetBlocks(sheet);
			for (int i = 0; i < blocks.Count; i++)
				DrawBlock(dc, (IBlock)blocks[i], new RectangleF(area.Left + i % Columns * width,
					area.Top + 40 + i / Columns * height, width, height), (PrintPage)m_Editor.BAL.PrintPages[sheet]);
		}

		private void DrawBlock(Graphics dc, IBlock block, RectangleF cell, PrintPage page)
		{
			ArrayList[] sides = { new ArrayList(), new ArrayList() };
			foreach (IControllerVariable pin in block.SymbolList)
				sides[pin.VarDefUsage == VarDefUsage.Output ? 1 : 0].Add(pin);
			RectangleF box = new RectangleF(cell.Left + cell.Width * 0.35f, cell.Top + 40, cell.Width * 0.3f,
				30 + 20 * Math.Max(sides[0].Count, sides[1].Count));
			dc.DrawString(block.Name, PrintPanel.BoldFont, Brushes.Black, box.Left, box.Top - 18);
			dc.DrawRectangle(Pens.Black, box.X, box.Y, box.Width, box.Height);
			Text(dc, block.BlockType, PrintPanel.BoldFont, new RectangleF(box.Left, box.Top + 4, box.Width, 16), StringAlignment.Center);
			for (int side = 0; side < 2; side++)
			{
				float edge = side == 0 ? box.Left : box.Right, outer = side == 0 ? cell.Left : cell.Right;
				StringAlignment inward = side == 0 ? StringAlignment.Near : StringAlignment.Far;
				for (int k = 0; k < sides[side].Count; k++)
				{
					IVariable pin = (IVariable)sides[side][k];
					float y = box.Top + 30 + 20 * k;
					float stub = side == 0 ? edge - 20 : edge + 20;
					dc.DrawLine(Pens.Black, stub, y, edge, y);
					Text(dc, pin.Name, PrintPanel.TextFont, RectangleF.FromLTRB(box.Left + 3, y - 8, box.Right - 3, y + 8), inward);
					string connection = pin.Connection;
					foreach (PrintPage other in m_Editor.BAL.XRefMap.PagesOf(pin.RootVariable))
						if (other != page)
							connection += string.Format(" ({0:0000})", other.PageNumber);
					Text(dc, connection, PrintPanel.TextFont, RectangleF.FromLTRB(Math.Min(outer, stub + 2),
						y - 8, Math.Max(outer, stub - 2), y + 8), side == 0 ? StringAlignment.Far : StringAlignment.Near);
				}
			}
		}

		private static void Text(Graphics dc, string text, Font font, RectangleF rect, StringAlignment alignment)
		{
			using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
			{
				format.Alignment = alignment;
				dc.DrawString(text, font, Brushes.Black, rect, format);
			}
		}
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

	/// <summary>
	/// The diagram's layer under the editor: the page each sheet is printed on and the cross reference map.
	/// </summary>
	public class BlockwareBAL
	{
		private ArrayList m_Pages = new ArrayList();
		private QuataTro.Util.Printing.PrintXRefMap m_XRefMap;

		public void SetXRefMap(QuataTro.Util.Printing.PrintXRefMap map)
		{
			m_XRefMap = map;
		}

		internal QuataTro.Util.Printing.PrintXRefMap XRefMap { get { return m_XRefMap; } }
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

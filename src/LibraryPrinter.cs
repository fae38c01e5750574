/*
 * Prints selected library content through the generic print dialog. LibraryPrinter opens a
 * landscape dialog with 0.30 margins; when content is built, it expands block-library collections
 * into their user libraries and adds one section per user library or user block definition, plus a
 * table of contents when more than one object results. PrintLibrary tables a library's blocks and
 * prepares each readable definition. PrintLibraryUserBlock loads a diagram, registers TOC and
 * cross-reference entries, recurses into embedded and unlinked child blocks, and records linked
 * ones in a shared PrintLibraryMiscData. Pagination places one PrintLibraryUserBlockSheet per
 * diagram sheet, and each sheet draws itself.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using QuataTro.Automation;
using QuataTro.Util;
using QuataTro.Util.Printing;

using XRefMap = QuataTro.Util.Printing.PrintXRefMap;

namespace QuataTro.UI.Library
{
		//************************************************************//
		/// <summary>
		/// Summary description for LibraryPrinter.
		/// </summary>
		public class LibraryPrinter
		{
				protected ILibraryContainer		m_Libraries=null;
        protected System.Collections.ArrayList m_PrintSelectedObjects=null;

				public LibraryPrinter(ILibraryContainer libs, System.Collections.ArrayList printSelected)
				{
					m_Libraries=libs;
          // The selection is copied into a new list, so later adds or removes on the caller's list
          // do not change what is printed.
          m_PrintSelectedObjects=new System.Collections.ArrayList(printSelected);
        }

				public void Print(IWin32Window parent,Graphics dc)
				{
					PrintGenericDialog dlgPrint = new PrintGenericDialog();

					dlgPrint.InitPrintout((object)this);
					dlgPrint.ActiveProfile.IsLandscape = true;
					dlgPrint.ActiveProfile.MarginLeft = 0.30f;
					dlgPrint.ActiveProfile.MarginTop = 0.30f;
					dlgPrint.ActiveProfile.MarginRight = 0.30f;
					dlgPrint.ActiveProfile.MarginBottom = 0.30f;
					dlgPrint.LoadProfile(dlgPrint.ActiveProfile);
					// Both handlers are attached before ShowDialog, so they are in place while the
					// modal dialog runs.
					dlgPrint.BuildPrintoutContent += new BuildPrintoutHandler(print_BuildPrintoutContent);
					dlgPrint.UpdateFooter += new EventHandler(OnUpdateFooterContent);
					dlgPrint.ShowDialog(parent);
				}

				public void print_BuildPrintoutContent( object sender,PrintManager manager)
			{
					// A shape factory already set on the manager is kept; the default one is
					// created only when none exists.
					if(manager.ShapeFactory==null)
					{
						manager.ShapeFactory=new QuataTro.GraphicView.Shapes.ShapeCustomDrawFactory();
					}

					// A fresh MiscData for each build starts the list of linked user blocks empty.
					manager.MiscData = new PrintLibraryMiscData();

          PrintSection tbc = null;

          System.Collections.ArrayList obs=new System.Collections.ArrayList();
          // An IBlockLibraries object is replaced by its IUserBlockLibrary members; any other
          // object is kept as it is. If Library(name) throws, that name is skipped.
          foreach(object ob in this.m_PrintSelectedObjects)
          {
            if(ob is IBlockLibraries)
            {
              string[] libNames=((IBlockLibraries)ob).GetLibraries();
              foreach(string libName in libNames)
              {
                try
                {
                  IBlockLibrary lib=((IBlockLibraries)ob).Library(libName);
                  if(lib!=null&&lib is IUserBlockLibrary)
                  {
                    obs.Add(lib);
                  }
                }
                catch
                {
                }
              }
            }
            else
            {
              obs.Add(ob);
            }
          }

          // Objects that are neither IUserBlockLibrary nor IUserBlockDef get no section.
          foreach(object ob in obs)
          {
            if(ob is IUserBlockLibrary)
            {
  						PrintLibrary pl = new PrintLibrary(
                  this.m_Libraries, 
                  (IUserBlockLibrary)ob);
							// Each object gets its own "L" section, and its printable is attached
							// through CurrentSection right after the section is added.
							manager.Sections.Add(new PrintSection("L", 
                  ((IUserBlockLibrary)ob).Name,
                  ((IUserBlockLibrary)ob).Description,
                  manager));
							manager.CurrentSection.Targets.Add(pl);
            }
            else if(ob is IUserBlockDef)
            {
              PrintLibraryUserBlock pl=new PrintLibraryUserBlock(
                  this.m_Libraries, 
                  (IUserBlock)ob);
              manager.Sections.Add(new PrintSection("L",
                  ((IUserBlock)ob).Name,
                  ((IUserBlock)ob).Description,
                  manager));
              manager.CurrentSection.Targets.Add(pl);
            }
          }
          // A single library gets no table of contents. A block-libraries object that expands to
          // two user libraries gets a "TC" section with a null parent.
          if(obs.Count>1)
          {
            PrintComponentTableOfContents toc=new PrintComponentTableOfContents(manager.TOC);
            manager.Sections.Add(new PrintSection("TC", "Table of Contents", "", tbc, manager));
            manager.CurrentSection.Targets.Add(toc);
          }
				}
			/// <summary>
			/// Blanks most footer fields and fills in page, customer, site and time data. With the
			/// last printed page at 7, Sheet reads "0007" and Continued reads "0008". On the last
			/// page, Continued is empty.
			/// </summary>
			public void OnUpdateFooterContent(object sender,EventArgs e)
				{
					PrintGenericDialog dlgPrint = sender as PrintGenericDialog;
					if (dlgPrint == null) return;
					dlgPrint.Footer.Title="";
					dlgPrint.Footer.BuildMajorRevision="";
					dlgPrint.Footer.BuildMinorRevision="";
					if(!dlgPrint.Manager.IsLastPage)
					{
						dlgPrint.Footer.Continued = string.Format("{0:0000}",dlgPrint.Footer.LastPagePrinted.PageNumber+1);
					}
					else
					{
						dlgPrint.Footer.Continued = "";
					}
					dlgPrint.Footer.Customer=m_Libraries.TheSystem.CustomerName;
					dlgPrint.Footer.DMNumber="";
					dlgPrint.Footer.DWG="";
					dlgPrint.Footer.Engineer="";
					// Both times use the current culture's default DateTime format.
					dlgPrint.Footer.LastModified=m_Libraries.DocumentModificationTime.ToString();
					dlgPrint.Footer.MachineSize="";
					dlgPrint.Footer.ModuleRevision="";
					dlgPrint.Footer.PrintDate=System.DateTime.Now.ToString();
					dlgPrint.Footer.ProcessApplication="";
					dlgPrint.Footer.Requisition="";
					dlgPrint.Footer.SerialNumber="";
					dlgPrint.Footer.Sheet=string.Format("{0:0000}",dlgPrint.Footer.LastPagePrinted.PageNumber);
					dlgPrint.Footer.ShopOrderNumber="";
					dlgPrint.Footer.Site=m_Libraries.TheSystem.Site;
					dlgPrint.Footer.Software="";
					dlgPrint.Footer.ToolboxRevision=System.Windows.Forms.Application.ProductVersion;
				}
		}

		public class PrintLibrary:IPrintable
		{
				protected ILibraryContainer   m_LibraryContainer = null;
        protected IUserBlockLibrary   m_Library=null;

				public PrintLibrary(ILibraryContainer libs, IUserBlockLibrary lib)
				{
					m_LibraryContainer=libs;
          m_Library=lib;
				}

				/// <summary>
				/// Table columns use widths in the ratio 1:2:4. The type label is checked in the
				/// order task, program, then user-block definition, so a block matching more than
				/// one type gets the first label.
				/// </summary>
				public void PrePrint(IPrintManager c)
				{
					PrintHelperSectionTitle title=new PrintHelperSectionTitle(
						string.Format("Library: {0}", m_Library.Name),
						m_Library.Description, "", true);
					PrintHelperWhitespace space=new PrintHelperWhitespace(0.1f, false);
					PrintHelperSimpleTable table=new PrintHelperSimpleTable("Type;Name;Description", false);
					table.Widths=new float[]{1f, 2f, 4f};
					foreach(IUserBlock block in m_Library.UserBlocks)
					{
						if(block is ITaskDef)
						{
							table.Data[0].Add("Task Definition");
						}
						else if(block is IProgramDef)
						{
							table.Data[0].Add("Program Definition");
						}
						else if(block is IUserBlockDef)
						{
							table.Data[0].Add("UserBlock Definition");
						}
						table.Data[1].Add(block.Name);
						table.Data[2].Add(block.Description);
					}
					title.PrePrint(c);
					space.PrePrint(c);
					table.PrePrint(c);
					// Indenting after the library entry nests the TOC entries of the following
					// blocks under it until UnIndent.
					c.TOC.AddEntry(title.Heading, title.Description, title);
					c.TOC.Indent();
					foreach(IUserBlockDef def in m_Library.UserBlocks)
					{
						// Only blocks with read access get a diagram; blocks without it still
						// appear in the table above.
						if(((IUserBlock)def).Protection.CanAccess(AccessRight.Read, false))
						{
							PrintLibraryUserBlock pl=new PrintLibraryUserBlock(m_LibraryContainer, (IUserBlock)def);
							pl.PrePrint(c);
						}
					}
					c.TOC.UnIndent();
				}
		}

		public class PrintLibraryUserBlock : PrintPanel, IPrintable
    {
				protected ILibraryContainer			m_Library;
				protected IUserBlock							m_UserBlock;
        protected BlockwarePrinter  m_DiagramPrinter;

				public PrintLibraryUserBlock(ILibraryContainer lib, IUserBlock top)
				{
					m_Library=lib;
					m_UserBlock=top;
				}

				public ILibraryContainer Library {get {return m_Library;}}
				public IUserBlock UserBlock {get {return m_UserBlock;}}

				public BlockwarePrinter DiagramPrinter{get{return m_DiagramPrinter;}}
        protected string m_sSourceLib;
        public string SourceLibrary {get {return m_sSourceLib;}}

				/// <summary>
				/// With a source library set, the TOC entry and the cross-reference symbol use
				/// "library.BlockType" (e.g. "Core.Pump") instead of the block itself.
				/// </summary>
				public PrintLibraryUserBlock(ILibraryContainer lib, IUserBlock top, string sSourceLib)
				{
					m_Library=lib;
					m_UserBlock=top;
					this.m_sSourceLib=sSourceLib;
				}

				/// <summary>
				/// Creates a new diagram printer on each call; Paginate and the sheets use it, so
				/// PrePrint must run first.
				/// </summary>
				public void PrePrint(IPrintManager c)
				{
					m_DiagramPrinter=new BlockwarePrinter();
					System.Drawing.Graphics dc = c.PrintContext;
					// Uses the print context, else the information context. With neither, it
					// returns before the block is added to the section or the TOC.
					if( dc == null )
						dc = c.InformationContext;
					if( dc == null )
						return;

          m_DiagramPrinter.LoadDiagram(
				    this.m_Library,
				    this.m_UserBlock, 
			      dc, 
            c.Footer,
            m_sSourceLib,
            c.XRefs,
            false,
            c.ShapeFactory as QuataTro.GraphicView.Interfaces.IShapeCustomDrawFactory);
          System.GC.Collect();
					c.CurrentSection.Panels.Add(this); 
          m_DiagramPrinter.Editor.BAL.SetXRefMap(c.XRefs);

          // The panel itself takes no space; Paginate gives each sheet panel the page extent.
          this.Extent=new SizeF(0,0);

          if(m_sSourceLib!=null)
          {
            string sSym=m_sSourceLib+"."+m_UserBlock.BlockType;
            c.TOC.AddEntry(sSym,"UserBlock Definition",sSym);
          }
          else
          {
  					c.TOC.AddEntry(m_UserBlock.Name,m_UserBlock.Description,m_UserBlock);
          }

          // Child handling runs only when MiscData is a PrintLibraryMiscData. Readable embedded or
          // unlinked children are prepared recursively in the same section. Linked children are
          // only recorded, once per BlockType, so a second block of type "Pump" is not added
          // again.
          PrintLibraryMiscData misc=c.MiscData as PrintLibraryMiscData;
          if(misc!=null&&m_UserBlock!=null)
          {
            foreach(IBlock so in m_UserBlock.Blocks)
            {
              if(so is IUserBlock)
              {
                IUserBlock udb=so as IUserBlock;
                if(udb.IsEmbedded())
                {
                  if(udb.Protection.CanAccess(AccessRight.Read, false))
                  {
                    PrintLibraryUserBlock pl=new PrintLibraryUserBlock(
                      this.m_Library, udb);
                    pl.PrePrint(c);
                  }
                }
                else if(udb.IsUnlinked())
                {
                  if(udb.Protection.CanAccess(AccessRight.Read, false))
                  {
                    PrintLibraryUserBlock pl=new PrintLibraryUserBlock(
                      this.m_Library, udb);
                    pl.PrePrint(c);
                  }
                }
                else if(udb.BlockType!=null&&udb.BlockType!=""&&!misc.ReferencedLinkedUserBlockNames.Contains(udb.BlockType))
                {
                  //don't print these diagrams here, but add them to a list.
                  misc.ReferencedLinkedUserBlockNames.Add(so.BlockType);
                  misc.ReferencedLinkedUserBlocks.Add(so);
                }
              }
            }
          }
				}

				/// <summary>
				/// A new page is added when there is none or the current one already holds panels,
				/// so each diagram starts on a fresh page.
				/// </summary>
				public override void Paginate(IPrintManager c)
				{
          if(c.CurrentPage==null)
					{
						c.CurrentSection.Pages.Add(new PrintPage(c.CurrentSection, PrintOrientation.Portrait, false));
					}
					if(c.CurrentPage.Panels.Count>0)
					{
						c.CurrentSection.Pages.Add(new PrintPage(c.CurrentSection, PrintOrientation.Portrait, false));
					}
          if(m_sSourceLib!=null)
          {
            string sym=m_sSourceLib+"."+m_UserBlock.BlockType;
						c.XRefs.AddSymbol(sym, c.CurrentPage, new Point(0,0));
          }
          else c.XRefs.AddSymbol(m_UserBlock, c.CurrentPage, new Point(0,0));
					// BAL.PrintPages is rebuilt with the page each sheet lands on. With SheetCount
					// 3, three sheet panels go on three pages, and new pages follow only sheets 0
					// and 1. The last page then holds a panel, so the next diagram starts on a new
					// page.
					m_DiagramPrinter.Editor.BAL.PrintPages.Clear();
					for(int i=0; i<m_DiagramPrinter.Data.SheetCount;i++)
					{
						m_DiagramPrinter.Editor.BAL.PrintPages.Add(c.CurrentPage);
            PrintLibraryUserBlockSheet pve=new PrintLibraryUserBlockSheet(this, i);
					pve.Location=new PointF(0,0);
					pve.Extent=new SizeF(c.Settings.PaperSettings.AdjustedMargins.Size);
					c.CurrentPage.Panels.Add(pve); 
          pve.Paginate(c);
          if(i<m_DiagramPrinter.Data.SheetCount-1)
          {
            c.CurrentSection.Pages.Add(new PrintPage(c.CurrentSection, PrintOrientation.Portrait, false));
          }
					}
        }

        /// <summary>
        /// Drawing is left to the sheet panels created in Paginate.
        /// </summary>
        public override void Print(IPrintManager c, PrintPage pg)
        {
        }
		}
		/// <summary>
		/// One instance is shared by all user blocks during a single build. The names collection
		/// dedupes linked user blocks by BlockType, and the parallel list keeps the blocks
		/// themselves.
		/// </summary>
		public class PrintLibraryMiscData:IPrintMiscData
		{
      public System.Collections.ArrayList  ReferencedLinkedUserBlocks=new System.Collections.ArrayList();
      public StringCollection  ReferencedLinkedUserBlockNames=new StringCollection();
		}
		public class PrintLibraryUserBlockSheet:PrintPanel
		{
			protected int m_nPage;
			protected PrintLibraryUserBlock m_Parent;
			public PrintLibraryUserBlockSheet(PrintLibraryUserBlock parent, int nPage)
			{
				m_nPage=nPage;
				m_Parent=parent;
			}
			/// <summary>
			/// Draws sheet m_nPage of the parent's diagram within the paper rectangle and margins.
			/// </summary>
			public override void Print(IPrintManager c, PrintPage pg)
			{
				m_Parent.DiagramPrinter.Print(c.PrintContext, m_nPage, c.Settings.PaperSettings.PaperRectangle, c.Settings.PaperSettings.Margins);
			}
			/// <summary>
			/// Gathers the cross references of its sheet against the current page.
			/// </summary>
			public override void Paginate(IPrintManager c)
			{
				m_Parent.DiagramPrinter.GetCrossReferences(c.CurrentPage, m_nPage);
			}
		}
}

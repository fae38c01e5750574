/*
 * Builds the detail pane controls for a library's software tree: a table definition editor,
 * variable grids for user blocks and plain blocks, an attribute grid, and a program definition
 * grid of top user blocks. The variable grids are created against the parent frame's ComponentDoc
 * and installed through SetDetailView. They are tied to the host's property grid and, where
 * editing is allowed, given add and remove callbacks that call straight into the target block or
 * attribute list. OnVariablePropertyEdit is the shared editor callback: it returns null for
 * read-only properties and otherwise picks an editor by property name. The program and program
 * variable factories return null.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using AutomationInterfaces = QuataTro.Automation;
using QuataTro.Util;
using QuataTro.UI.Controller;
using QuataTro.UI.SoftwareTree;


namespace QuataTro.UI.Library
{
	/// <summary>
	/// Summary description for LibraryDetailViewFactory.
	/// </summary>
	public class LibraryDetailViewFactory : ISoftwareDetailViewFactory
	{
		/// <summary>
		/// The parent frame supplies ComponentDoc, Document and LibraryContainer to every grid and
		/// editor created here.
		/// </summary>
		protected LibraryFrameWnd m_ParentFrame;

		public LibraryDetailViewFactory(LibraryFrameWnd parentFrame)
		{
			this.m_ParentFrame = parentFrame;
		}

		public Control CreateTableDefEditor(SoftwareDetailView detailView, AutomationInterfaces.ITableDef target)
		{
			//
			// Add the tabledef grid
			TableDefEditControl tableDefEditControl = null;
			// An existing TableDefEditControl is cleared and disposed directly, while any other
			// detail view is closed through CloseDetailView. In both cases a fresh control is
			// built below.
			if(detailView.DetailView != null && detailView.DetailView is TableDefEditControl)
			{
				tableDefEditControl =  (TableDefEditControl)detailView.DetailView;
				tableDefEditControl.Text = "";
				// An ArgumentException from ClearDataSource is only traced, and disposal still
				// goes ahead.
				try
				{
					tableDefEditControl.ClearDataSource();
				}
				catch(ArgumentException argumentException)
				{
					GeTrace.WriteLine(string.Format("Exception while clearing TableDef Datasource: {0}", argumentException.Message));
				}
				tableDefEditControl.Dispose();
			}
			else
			{
				detailView.CloseDetailView();
			}
			// The new editor is returned to the caller rather than installed here through
			// SetDetailView.
			tableDefEditControl = new TableDefEditControl();
			tableDefEditControl.Document = detailView.Host.Document;
			tableDefEditControl.PropertyGrid = detailView.Host.PropertyGrid;
			tableDefEditControl.FillDataGrid(target);
			return tableDefEditControl;
		}

		public Control CreateProgramVariableGrid(SoftwareDetailView detailView, AutomationInterfaces.IProgram prog, Object var)
		{
			return null;
		}

		public Control CreateUserBlockVariableGrid(SoftwareDetailView detailView, AutomationInterfaces.IUserBlock block, Object var)
		{
			VariableDataGrid varGrid = null;
			if(block is AutomationInterfaces.IUserBlockDef)
			{
				varGrid = new VariableDataGrid(typeof(AutomationInterfaces.IPinVariable), this.m_ParentFrame.ComponentDoc, null,"PinVariable");
			}
			else
			{
				varGrid = new VariableDataGrid(typeof(AutomationInterfaces.IPinVariable), this.m_ParentFrame.ComponentDoc, null,"PinVariable");
			}

			// The grid is installed first, and its callbacks and items are assigned afterwards.
			detailView.SetDetailView(varGrid, true);
			// Creating a new row and adding an object both go to block.AddSymbol, and removing
			// goes to block.RemoveSymbol, so grid edits change the block's symbol list directly.
			VariableDataGrid.CreateNewObjectHandler createCallback = new VariableDataGrid.CreateNewObjectHandler(block.AddSymbol);
			varGrid.CreateNewObjectCallback = createCallback;
			varGrid.AddObjectCallback = new VariableDataGrid.AddObjectHandler(block.AddSymbol);
			varGrid.AllowAddNewRow = true;
			varGrid.RemoveObjectCallback = new VariableDataGrid.RemoveObjectHandler(block.RemoveSymbol);
			// On the append row only the primary column can be edited.
			varGrid.AllButPrimaryColumnReadOnlyOnAppendRow = true;
			varGrid.PropertyGridEditorCreateCallback = new PropertyEditorCreateHandler(this.OnVariablePropertyEdit);

			varGrid.PropertyGrid = detailView.Host.PropertyGrid;
			varGrid.Items = block.SymbolList;
			// When a variable is passed in, the grid scrolls to it and selects it; otherwise the
			// grid stays at its default position.
			if(var != null)
				varGrid.NavigateToObject(var, true);

			return varGrid;
		}


		public Control CreateBlockVariableGrid(SoftwareDetailView detailView, AutomationInterfaces.IBlock block, Object var)
		{
			VariableDataGrid varGrid = null;
			varGrid = new VariableDataGrid(typeof(AutomationInterfaces.IPinVariable), this.m_ParentFrame.ComponentDoc, null,"PinVariable");
			detailView.SetDetailView(varGrid, true);
			// Membership is fixed here: there is no add row, no cut, and no create or remove
			// callback.
			varGrid.AllowAddNewRow = false;
			varGrid.AllowCut = false;
			varGrid.AllButPrimaryColumnReadOnlyOnAppendRow = true;
			varGrid.PropertyGridEditorCreateCallback = new PropertyEditorCreateHandler(this.OnVariablePropertyEdit);
			varGrid.PropertyGrid = detailView.Host.PropertyGrid;

			// only show non-local pins
			System.Collections.ArrayList symbols = new ArrayList();
			foreach (AutomationInterfaces.ISymbol sym in block.SymbolList)
			{
				AutomationInterfaces.IPinVariable pin = sym as AutomationInterfaces.IPinVariable;
				// A pin is skipped only when it is both Local in scope and Hidden. Local visible
				// pins, hidden non-local pins and all non-pin symbols are listed.
				if (pin != null && pin.Scope == AutomationInterfaces.Scope.Local  && pin.Visibility == AutomationInterfaces.PinVisibility.Hidden)
					continue;
				symbols.Add(sym);
			}

			// The grid is given the new filtered ArrayList, not block.SymbolList itself.
			varGrid.Items = symbols;
			if(var != null)
				varGrid.NavigateToObject(var, true);

			return varGrid;
		}

		public Control CreateAttributesGrid(SoftwareDetailView detailView, AutomationInterfaces.IUserAttributeList attrlist, Object attr)
		{
			VariableDataGrid varGrid = null;
			// This is wired like the user block grid, but its rows are IAttribute objects and its
			// add and remove calls go to attrlist.
			varGrid = new VariableDataGrid(typeof(AutomationInterfaces.IAttribute), this.m_ParentFrame.ComponentDoc, null,"UserAttribute");
			detailView.SetDetailView(varGrid, true);
			VariableDataGrid.CreateNewObjectHandler createCallback = new VariableDataGrid.CreateNewObjectHandler(attrlist.AddSymbol);
			varGrid.CreateNewObjectCallback = createCallback;
			varGrid.AddObjectCallback = new VariableDataGrid.AddObjectHandler(attrlist.AddSymbol);
			varGrid.RemoveObjectCallback = new VariableDataGrid.RemoveObjectHandler(attrlist.RemoveSymbol);
			varGrid.AllowAddNewRow = true;
			varGrid.AllButPrimaryColumnReadOnlyOnAppendRow = true;
			varGrid.PropertyGridEditorCreateCallback = new PropertyEditorCreateHandler(this.OnVariablePropertyEdit);
			varGrid.PropertyGrid = detailView.Host.PropertyGrid;
			varGrid.Items = attrlist.Symbols;
			if(attr != null)
				varGrid.NavigateToObject(attr, true);

			return varGrid;
		}

		public Control CreateProgramGrid(SoftwareDetailView detailView, AutomationInterfaces.IProgram prog)
		{
			return null;
		}

		public Control CreateProgramDefGrid(SoftwareDetailView detailView, AutomationInterfaces.IProgramDef prog)
		{
			VariableDataGrid topUserBlocksGrid = null;
			topUserBlocksGrid = new VariableDataGrid(typeof(AutomationInterfaces.ITopUserBlock), this.m_ParentFrame.ComponentDoc, null, "TopUserBlock");
			// The Period and ExecutionLimit columns are dropped before the grid is installed.
			topUserBlocksGrid.RemoveColumn("Period");
			topUserBlocksGrid.RemoveColumn("ExecutionLimit");
			
			detailView.SetDetailView(topUserBlocksGrid, true);
					
			topUserBlocksGrid.AllowAddNewRow = false;
			// No rows can be added, and the rows come from prog.Blocks.
			topUserBlocksGrid.Items = prog.Blocks;

			topUserBlocksGrid.ColumnSetAccess("ExecutionIndex", true);
			topUserBlocksGrid.ColumnSetAccess("Name",true);
			topUserBlocksGrid.ColumnSetAccess("Description", true);

			//Hook into field changing event handler
			topUserBlocksGrid.ValueChanged += new PropertyEditorValueChangedHandler(this.OnTopUserBlockGridValueChanged);

			topUserBlocksGrid.PropertyGrid = detailView.Host.PropertyGrid;

			return topUserBlocksGrid;
		}
		
		//
		// Other Methods
		//
		public void OnTopUserBlockGridValueChanged(Object proxy, Object obj, string propName, Object newValue)
		{
		}

		protected Object OnVariablePropertyEdit(Object[] objToEdit, String propertyName)
		{
			Object propEditor = null;

			//first check properties that are modifiable,  these only have create value object editors
			foreach(Object obj in objToEdit)
			{
				if(!(obj is AutomationInterfaces.IModifiable))
					continue;
				AutomationInterfaces.PropertyModifiableInfo retVal = ((AutomationInterfaces.IModifiable)obj).GetPropertyModifiableInfo(propertyName, false);
				if(retVal != null && retVal.Modifiable == AutomationInterfaces.Modifiable.ReadOnly)
				{
					propEditor = null; //default editor
					return propEditor;
				}
				
			}
			// Otherwise the editor depends only on the property name, and any other name returns
			// null.
			if (propertyName == "Connection")
			{
				//the default browser editor
				VariableBrowserEditor varBrowser = new VariableBrowserEditor();
				QuataTro.DocumentView.IDocument doc = this.m_ParentFrame != null ? this.m_ParentFrame.Document : null;
				VariableBrowserDetailView detailView = new VariableBrowserDetailView(doc, null);
				
				AutomationInterfaces.ISymbolList[] symContainerList = null;   //no root symbollist right now
				//for a library's pin connection, we need a list of all symbol lists in user blocks in all libraries
				System.Collections.ArrayList symListList = new ArrayList();
				// Collects the GlobalList of every block in every IUserBlockLibrary of the
				// container. For example, two user libraries holding 3 and 2 blocks give 5 lists.
				foreach (AutomationInterfaces.IBlockLibrary blockLibrary in this.m_ParentFrame.LibraryContainer.Libraries)
				{
					if (blockLibrary is AutomationInterfaces.IUserBlockLibrary)
					{
						AutomationInterfaces.IUserBlockLibrary userLibrary = blockLibrary as AutomationInterfaces.IUserBlockLibrary;
						foreach (AutomationInterfaces.IBlock userBlock in userLibrary.UserBlocks)
						{
							AutomationInterfaces.ISymbolList sym = userBlock.SymbolList.GlobalList;
							if (sym is AutomationInterfaces.IBrowseListName)
							{
								((AutomationInterfaces.IBrowseListName)sym).Name = userBlock.Name;
							}
							symListList.Add(userBlock.SymbolList.GlobalList);
						}
						
					}

				}
				// The ArrayList is copied into a typed array because BrowserProxy takes
				// ISymbolList[].
				symContainerList = new AutomationInterfaces.ISymbolList[symListList.Count];
				symListList.CopyTo(symContainerList);

				IBrowse lVariableBrowser = new Util.Generics.BrowserProxy<AutomationInterfaces.IControllerVariable, AutomationInterfaces.ISymbolList>(symContainerList);

				// Navigation starts without a root node, and only one variable can be picked.
				lVariableBrowser.NavigateWithoutRoot = true;
				varBrowser.AllowMultipleSelect = false;
				varBrowser.Proxy = lVariableBrowser;
				varBrowser.DetailViewHandler = new VariableBrowserDetailView.ShowVariableDetail(detailView.DetailViewHandler);
				propEditor = varBrowser;

			}
			else if (propertyName == "Value")
			{
				// Values are edited in the context of the frame's ComponentDoc; the enumeration
				// editor below uses the same document.
				UIVariableValueEditor variableValueEditor = new UIVariableValueEditor(this.m_ParentFrame.ComponentDoc);
				propEditor = variableValueEditor;
			}
			else if (propertyName == "EnumerationValues")
			{
				UIEnumerationEditor enumEditor = new UIEnumerationEditor(this.m_ParentFrame.ComponentDoc);
				propEditor = enumEditor;
			}
			return propEditor;
		}
	}
}

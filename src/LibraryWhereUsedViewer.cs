/*
 * Extends the where-used viewer with a Find All button. The button searches a library container
 * for global uses of the selected variable's root name, or of its connection name, and adds one
 * tree node per matching root variable. An Application.Idle handler, attached on load and detached
 * on dispose, enables Find All and Browse only while a where-used variable or a root symbol list
 * exists. The search first confirms that the name is global, either from the variable's own scope
 * or from a matching global pin on some user block, and warns and stops if it is not.
 * RootSymbolList maps the current location to a user block definition's symbol list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuataTro.Util;
using AutomationInterfaces = QuataTro.Automation;

namespace QuataTro.UI.Library
{
	/// <summary>
	/// Summary description for LibraryWhereUsedViewer.
	/// </summary>
	public class LibraryWhereUsedViewer : WhereUsedViewer
	{
		private System.Windows.Forms.Button m_FindAllButton;

		/// <summary>
		/// The designer container, disposed in Dispose when present.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public LibraryWhereUsedViewer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			
			// Idle fires whenever the message queue empties, so the button states are refreshed
			// continuously while the viewer lives.
			Application.Idle +=new EventHandler(Application_Idle);
			
		}
		private void Application_Idle(object sender, EventArgs e)
		{
			m_FindAllButton.Enabled = this.WhereUsedVariable != null;
			m_BrowseButton.Enabled = this.RootSymbolList != null;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Removing the handler ends the static Application.Idle event's reference to this
				// viewer. Without it, idle ticks would keep touching disposed buttons.
				Application.Idle -= new EventHandler(Application_Idle);

				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LibraryWhereUsedViewer));
			this.m_FindAllButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_TreeView
			// 
			this.m_TreeView.LineColor = Color.Black;

			// 
			// m_FindAllButton
			// 
			resources.ApplyResources(this.m_FindAllButton, "m_FindAllButton");
			this.m_FindAllButton.Name = "m_FindAllButton";
			this.m_FindAllButton.Click += new System.EventHandler(this.m_FindAllButton_Click);
			// 
			// LibraryWhereUsedViewer
			// 
			this.Controls.Add(this.m_FindAllButton);
			this.Name = "LibraryWhereUsedViewer";
			this.Controls.SetChildIndex(this.m_FindAllButton, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void m_FindAllButton_Click(object sender, EventArgs e)
		{
			if(m_Variable == null)
				return;
			
			// The button stays disabled until the Idle handler re-enables it.
			m_FindAllButton.Enabled = false;

			AutomationInterfaces.ILibraryContainer libContainer = m_SysComponent as AutomationInterfaces.ILibraryContainer;
			
			bool globalVariable = m_Variable.Scope == AutomationInterfaces.Scope.Global;
			// The search name is the root variable's Connection when that is non-empty, and its
			// Name otherwise. For example, root A connected to B searches for B.
			string rootVarName = m_Variable.RootVariable.Name;
			if(m_Variable.RootVariable.Connection != null && m_Variable.RootVariable.Connection != String.Empty)
				rootVarName = m_Variable.RootVariable.Connection;

			String msg = String.Format(LibraryComponentUIResources.SearchingForLibVar, rootVarName);

			bool foundFirstVariable = false;

			using (WaitForm wait = new WaitForm(this.FindForm(), msg, 1000))
			{
				if(!globalVariable)
				{
					//Check if the variable is used globally in any user block's pins
					foreach(AutomationInterfaces.IBlockLibrary blockLibrary in libContainer.Libraries)
					{
						// The repeated !globalVariable tests skip the remaining blocks and
						// libraries once a match is found, because the break below only leaves the
						// pin loop.
						if(!globalVariable && blockLibrary.LibType == AutomationInterfaces.LibraryType.User)
						{
							AutomationInterfaces.IUserBlockLibrary userLibrary = blockLibrary as AutomationInterfaces.IUserBlockLibrary;
							foreach(AutomationInterfaces.IUserBlockDef userBlock in userLibrary.UserBlocks)
							{
								if(!globalVariable)
								{
									foreach(AutomationInterfaces.IVariable pin in userBlock.Pins)
									{
										// The pin name is compared case-insensitively in the
										// current culture, and the pin must itself have Global
										// scope.
										if(pin.Name.Equals(rootVarName, StringComparison.CurrentCultureIgnoreCase) && pin.Scope == AutomationInterfaces.Scope.Global)
										{
											globalVariable = true;
											break;
										}
									}
								}
							}
						}
					}
				}

				//If for some reason we didn't find the variable used by others globally,  warn the user
				// and return since what we are trying to achieve won't work
				if(!globalVariable)
				{
					// A WaitForm built with the Hide command is held around the warning, and
					// returning inside both using blocks disposes both forms.
					using(WaitForm wfTmp = new WaitForm(WaitForm.Command.Hide))
					{
						string msgTmp = String.Format(LibraryComponentUIResources.LibVarNotGlobal, rootVarName);
						MessageBox.Show(this, msgTmp, Application.ProductName, MessageBoxButtons.OK , MessageBoxIcon.Asterisk);
						return;
					}
				}

				AutomationInterfaces.SearchResults results = new AutomationInterfaces.SearchResults();
				
				AutomationInterfaces.SearchOptions options = AutomationInterfaces.SearchOptions.GlobalVariablesOnly;
				AutomationInterfaces.HowToSearch howTo = AutomationInterfaces.HowToSearch.SearchFromRoot;

				//Find library variables
				if(!m_SysComponent.Search(rootVarName, howTo, options, results))
					return;


				foreach(AutomationInterfaces.ILocatable loc in results)
				{
					// The label shows each result's location as the results are walked.
					m_MessageLbl.Text = loc.Location.ToString();

					//is it a variable?
					AutomationInterfaces.IVariable var = loc as AutomationInterfaces.IVariable;
					if(var != null)
					{

						//Check to see if we already have a node for this set of used variables
						bool nodeExists = false;
						// Only top-level nodes are checked, matched by reference to the root
						// variable. Results that share a root therefore give one node, and nodes
						// left from earlier searches also count.
						foreach(System.Windows.Forms.TreeNode oldNode in m_TreeView.Nodes)
						{
							if(oldNode.Tag == var.RootVariable)
							{
								nodeExists = true;
								break;
							}
						}
							
									
						//Was it a hit?
						if(!nodeExists)
						{
							// A node is added only for variables with ConnectionType2.None whose
							// root name equals the search name, ignoring case.
							if(var.ConnectionType2 == AutomationInterfaces.ConnectionType2.None  &&  var.RootVariable.Name.Equals(rootVarName, StringComparison.CurrentCultureIgnoreCase))
							{
								System.Windows.Forms.TreeNode newNode = m_TreeView.Nodes.Add(var.RootVariable.FullName);
								newNode.Tag = var.RootVariable;

								//Determine if the variable is an output,  initially
								bool isOutput = false;
								AutomationInterfaces.IPinVariable pin = var.RootVariable as AutomationInterfaces.IPinVariable;
								// Pins on a block that is not a user block are tested with
								// IsPinOutput. Everything else counts as output only if it is a
								// controller variable with Output or ReadWrite usage.
								if(pin != null && pin.Block != null && !(pin.Block is AutomationInterfaces.IUserBlock))
								{
									if(IsPinOutput(pin))
										isOutput = true;
								}
								else
								{
									AutomationInterfaces.IControllerVariable controllerVar = var.RootVariable as AutomationInterfaces.IControllerVariable;
									if(controllerVar != null)
									{
										if(controllerVar.VarDefUsage == AutomationInterfaces.VarDefUsage.Output || controllerVar.VarDefUsage == AutomationInterfaces.VarDefUsage.ReadWrite)
											isOutput = true;
									}
								}
									
								//Now we can fill it in
								PopulateSubTree(newNode, var.RootVariable, ref foundFirstVariable);
								// PopulateSubTree can set foundFirstVariable through ref. The flag
								// is shared across all results, so once it is set no later node
								// gets image 1.
								if(isOutput && !foundFirstVariable)
								{
									newNode.ImageIndex = 1;  //the updated image index
									newNode.SelectedImageIndex = 1;
								}
							}
						}
					}
				}

				
				m_TreeView.ExpandAll();
			}
		}

		protected override AutomationInterfaces.ISymbolList RootSymbolList
		{
			get
			{
				AutomationInterfaces.ILocatable loc = this.ComponentFrame.CurrentLocation;
				if(loc == null)
					return null;

				AutomationInterfaces.Locator locator = loc.Location;
				// Locations with fewer than 4 elements have no user block ancestor here and give
				// null.
				if(locator.Count < 4)
					return null;

				// A locator is built from the current one and 4 and looked up in the component.
				// Only a user block definition found there yields a symbol list.
				AutomationInterfaces.Locator parentLocator = new AutomationInterfaces.Locator(locator, 4);
				AutomationInterfaces.ILocatable locatable = this.m_SysComponent.Find(parentLocator, 1);

				AutomationInterfaces.IUserBlockDef userBlock = locatable as AutomationInterfaces.IUserBlockDef;
				if(userBlock != null)
				{
					return userBlock.SymbolList;
				}
					
				return null;
			}
		}
	}
}

/*
 * Shows a modal dialog that lists a library container's optional libraries, plus any loaded
 * function libraries that are neither required nor optional, and applies the checked set back to
 * the container when the user presses OK. The static DoLibraryBrowserDialog builds the dialog,
 * whose Load handler fills the checked list. After OK it reads the checked paths, drops user block
 * libraries whose files are missing, removes unchecked non-required function libraries and
 * references newly checked ones. Removals of found library objects and new references go into one
 * multiple-undo record returned to the caller.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.IO;

using QuataTro.Util;
using QuataTro.Automation;
using QuataTro.Config.ProductDef;
using QuataTro.UI.Controller;

namespace QuataTro.UI.Library
{
	/// <summary>
	/// Dialog for choosing the optional libraries referenced by a library container.
	/// </summary>
	public class ExternalLibraryBrowser : System.Windows.Forms.Form
	{
		#region Public Static Methods.
		
		public static IUndoRecordMultiple DoLibraryBrowserDialog(ILibraryContainer libraryContainer, Form parentForm)
		{
			
			// An empty message leaves the dialog's label with empty text.
			return DoLibraryBrowserDialog(libraryContainer,parentForm,"");

		}
		public static IUndoRecordMultiple DoLibraryBrowserDialog(ILibraryContainer libraryContainer, Form parentForm, string message)
		{
			// Stays null when the dialog is not closed with OK, so callers receive null on cancel.
			UndoRecord_Multiple urm = null;

			// these variables are used in the loop that performs setting the libraries, so declare them here.
			IBlockLibrary newLibrary = null;
			UndoRecord_ListRemove urrLRemove = null;
			UndoRecord_ListAdd urrLAdd = null;

			// open the ExternalLibraryBrowser         
			ExternalLibraryBrowser dialog = new ExternalLibraryBrowser(libraryContainer);
			dialog.Message = message;
			DialogResult result = dialog.ShowDialog();
			if (result == DialogResult.OK)
			{
				urm = new UndoRecord_Multiple(ControllerUIResources.ModifyReference);
				
				// set the libraries
				WaitCursor waitCursor = null;
				// The parent form is optional; without one, no wait cursor is shown.
				if (parentForm != null)
				{
					waitCursor = new WaitCursor(parentForm);
				}
				try
				{
					// remove any missing user block libraries
					ILibraryInfo[] infoArray = libraryContainer.Libraries.GetLibraryInfo();
					// A UserBlockLibrary entry whose Directory combined with FileName no longer
					// exists on disk is removed by name before the diff. This removal gets no undo
					// record.
					foreach (ILibraryInfo info in infoArray)
					{
						string libfullname = System.IO.Path.Combine(info.Directory, info.FileName);
						if (!File.Exists(libfullname) && info.FileType == "UserBlockLibrary")
						{
							libraryContainer.Libraries.Remove(info.Name);
						}
					}

					// we diff the information here rather than brute-forcing the clear and reset.
					// first, remove any libraries that are no longer checked
					ArrayList optionalLibraries = new ArrayList();
					dialog.GetCheckedOptionalLibraries(optionalLibraries);

					bool found = false;
					bool foundin = false;
					ArrayList requiredLibraries;
					// Each loaded function library name is kept if it equals a required library's
					// name without extension. Otherwise it is removed unless some checked path has
					// the same file name without extension. For example, a checked path
					// "C:\libs\Foo.dll" keeps a loaded "Foo".
					foreach (string s in libraryContainer.Libraries.GetFunctionLibaries())
					{
						// RequiredLibraries is read again for every loaded library name.
						requiredLibraries=libraryContainer.RequiredLibraries;
						foundin = false;
						foreach (IBlockLibraryInfo i in requiredLibraries)
						{
							if (Path.GetFileNameWithoutExtension(i.Name) == s)
							{
								foundin = true;
							}
						}
						if (!foundin)
						{
							found = false;

							foreach(string l in optionalLibraries)
							{
								if (s==Path.GetFileNameWithoutExtension(l))
								{
									found = true;
								}
							}

							if (!found)
							{
								newLibrary = libraryContainer.Libraries.Library(s);
								try
								{
									// When the name does not resolve to a library object, it is
									// removed by name with no undo record, so undo cannot restore
									// it.
									if (newLibrary == null)
									{
										libraryContainer.Libraries.Remove(s);
									}
									else
									{
										// The index is read before the removal, so undo puts the
										// library back at its old position.
										int index = libraryContainer.Libraries.IndexOf(newLibrary);
										libraryContainer.Libraries.Remove(newLibrary);
										urrLRemove = new UndoRecord_ListRemove(ControllerUIResources.RemoveReference,
											newLibrary, libraryContainer.Libraries, index, ChangeEffectLevel.Instance, null, null);
										urm.UndoRecords.Add(urrLRemove);
									}
								}
								catch (GEException ex)
								{
									// The error is shown and the loop goes on, so one failed
									// removal does not stop the rest.
									ExceptionMessageBox.Show(ex);
								}
							}
						}	
					}


					// add external libraries
					foreach (string s in optionalLibraries)
					{
						// The match is on the file name without extension only. A checked path
						// whose name is already loaded is not referenced again, even if it points
						// to another directory.
						found = false;
						foreach(string l in libraryContainer.Libraries.GetFunctionLibaries())
						{

							if (l==Path.GetFileNameWithoutExtension(s))
							{
								found = true;
							}
						}

						if (!found)
						{

							try
							{
								// The full checked path is passed, so the library is referenced
								// from wherever the list item points.
								newLibrary = libraryContainer.Libraries.Reference(s);
								urrLAdd = new UndoRecord_ListAdd(ControllerUIResources.AddReference,
									newLibrary, libraryContainer.Libraries, null, null, ChangeEffectLevel.Instance);
								urm.UndoRecords.Add(urrLAdd);
							}
							catch (GEException ex)
							{
								ExceptionMessageBox.Show(ex);
							}
						}
					}

				}
				finally
				{
					// The wait cursor is released even when an exception leaves the try block.
					if (waitCursor != null)
					{
						waitCursor.Dispose();
					}
				}



			}

			// The dialog is disposed on both the OK and cancel paths before the result is
			// returned.
			dialog.Dispose();
			return urm;
		}

		#endregion

		#region Properties.

		public string Message
		{
			set
			{
				// Write-only; the text goes straight to the label at the top of the dialog.
				label1.Text = value;
			}
		}


		#endregion



		private System.ComponentModel.IContainer components;
		private Label label1;
		private Button buttonOK;
		private Button buttonCancel;
		private TabControl tabControl1;
		private TabPage m_OptionalLibrariesTabPage;
		private CheckedListBox m_OptionalLibrariesListBox;

		#region Member Variables

		private Button m_AddLibraryButton;
		private ISystem m_System;
		private ILibraryContainer m_LibraryContainer;
		#endregion

		#region Constructors.

		public ExternalLibraryBrowser(ILibraryContainer libraryContainer) 
		{
			if (libraryContainer == null)
			{
				throw new ArgumentNullException("libraryContainer");
			}
			
			// store member variables
			m_LibraryContainer = libraryContainer;
			
			// The container must also be an ISystemComponent; a null system is rejected with
			// ArgumentNullException naming "system".
			m_System = ((ISystemComponent)m_LibraryContainer).TheSystem;
			if (m_System == null)
			{
				throw new ArgumentNullException("system");
			}
			
			
			// required nonsense
			InitializeComponent();

			
		}

		#endregion
		#region Private/Protected Members.

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.m_OptionalLibrariesTabPage = new System.Windows.Forms.TabPage();
			this.m_AddLibraryButton = new System.Windows.Forms.Button();
			this.m_OptionalLibrariesListBox = new System.Windows.Forms.CheckedListBox();
			this.tabControl1.SuspendLayout();
			this.m_OptionalLibrariesTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(393, 56);
			this.label1.TabIndex = 0;
			this.label1.Text = "label1";
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(245, 344);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(326, 344);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.m_OptionalLibrariesTabPage);
			this.tabControl1.Location = new System.Drawing.Point(12, 68);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(393, 270);
			this.tabControl1.TabIndex = 4;
			// 
			// m_OptionalLibrariesTabPage
			// 
			this.m_OptionalLibrariesTabPage.Controls.Add(this.m_AddLibraryButton);
			this.m_OptionalLibrariesTabPage.Controls.Add(this.m_OptionalLibrariesListBox);
			this.m_OptionalLibrariesTabPage.Location = new System.Drawing.Point(4, 22);
			this.m_OptionalLibrariesTabPage.Name = "m_OptionalLibrariesTabPage";
			this.m_OptionalLibrariesTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.m_OptionalLibrariesTabPage.Size = new System.Drawing.Size(385, 244);
			this.m_OptionalLibrariesTabPage.TabIndex = 0;
			this.m_OptionalLibrariesTabPage.Text = "Optional Libraries";
			this.m_OptionalLibrariesTabPage.UseVisualStyleBackColor = true;
			// 
			// m_AddLibraryButton
			// 
			this.m_AddLibraryButton.Location = new System.Drawing.Point(278, 186);
			this.m_AddLibraryButton.Name = "m_AddLibraryButton";
			this.m_AddLibraryButton.Size = new System.Drawing.Size(75, 23);
			this.m_AddLibraryButton.TabIndex = 1;
			this.m_AddLibraryButton.Text = "Add Library";
			this.m_AddLibraryButton.UseVisualStyleBackColor = true;
			this.m_AddLibraryButton.Click += new System.EventHandler(this.m_AddLibraryButton_Click);
			// 
			// m_OptionalLibrariesListBox
			// 
			this.m_OptionalLibrariesListBox.FormattingEnabled = true;
			this.m_OptionalLibrariesListBox.Location = new System.Drawing.Point(6, 5);
			this.m_OptionalLibrariesListBox.Name = "m_OptionalLibrariesListBox";
			this.m_OptionalLibrariesListBox.Size = new System.Drawing.Size(373, 229);
			this.m_OptionalLibrariesListBox.TabIndex = 0;
			// 
			// ExternalLibraryBrowser
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(417, 376);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.label1);
			this.Name = "ExternalLibraryBrowser";
			this.Text = "ExternalLibraryBrowser";
			this.Load += new System.EventHandler(this.ExternalLibraryBrowser_Load);
			this.tabControl1.ResumeLayout(false);
			this.m_OptionalLibrariesTabPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Appends every checked item to the caller's list and always returns true. Each item is
		/// cast to string, which holds because every item added by this class is a path string.
		/// </summary>
		public bool GetCheckedOptionalLibraries(ArrayList list)
		{
			foreach (string s in m_OptionalLibrariesListBox.CheckedItems)
			{
				list.Add(s);
			}
			return true;
		}

		#region Event Handlers.
		private void ExternalLibraryBrowser_Load(object sender, EventArgs e)
		{
			PopulateOptionalLibraries();
		}

		/// <summary>
		/// Called from Load, so the list is filled only once the dialog is shown.
		/// </summary>
		private void PopulateOptionalLibraries()
		{
			int i = 0;
			ILibraryInfo[] infoArray = m_LibraryContainer.Libraries.GetLibraryInfo();
			System.Collections.ArrayList requiredlibexts = m_LibraryContainer.RequiredLibraries;
			System.Collections.ArrayList optionallibexts = m_LibraryContainer.OptionalLibraries;

			if (optionallibexts==null)
			{
				optionallibexts= new System.Collections.ArrayList();
			}

			string s;
			foreach (QuataTro.Config.ProductDef.IBlockLibraryInfo libInfo in optionallibexts)
			{
        
        // Each optional library is listed as the product definition path combined with its Name.
        // It is checked when a loaded FunctionLibrary's "Name\FileName" equals that Name; for
        // example, Name "Math" and FileName "Math.dll" give "Math\Math.dll".
        i = m_OptionalLibrariesListBox.Items.Add(System.IO.Path.Combine(((IVersionedComponent)m_LibraryContainer).ProductDefinitionPath, libInfo.Name));

				foreach (ILibraryInfo info in infoArray)
				{
					if (info.FileType == "FunctionLibrary")
					{
						s = string.Format( "{0}\\{1}",info.Name, info.FileName);
						if (s==libInfo.Name)
						{
							m_OptionalLibrariesListBox.SetItemCheckState(i, CheckState.Checked);

						}
					}
				}
			}


			// add any loaded libraries that are neither required nor optional
			bool found = false;
			string td;
			// A loaded function library that matches no required or optional entry is added
			// already checked with its Directory and FileName path, so pressing OK keeps it unless
			// the user unchecks it.
			foreach (ILibraryInfo info in infoArray)
			{
				if (info.FileType == "FunctionLibrary")
				{
					found = false;
					foreach (QuataTro.Config.ProductDef.IBlockLibraryInfo libInfo in requiredlibexts)
					{
						td = string.Format("{0}\\{1}",info.Name, info.FileName );
						if (td==libInfo.Name)
						{
							found = true;
						}
					}

					// check that we did not find it in the required libraries
					if (!found)
					{
						foreach (QuataTro.Config.ProductDef.IBlockLibraryInfo libInfo in optionallibexts)
						{
							s = string.Format( "{0}\\{1}",info.Name, info.FileName);
							if (s==libInfo.Name)
							{
								found = true;
							}
						}

						// not found in required libraries or optional libraries
						if (!found)
						{
							 i = m_OptionalLibrariesListBox.Items.Add(System.IO.Path.Combine(info.Directory,info.FileName),CheckState.Checked);
						}
					}
				}
			}
			
		}
		

		private void m_AddLibraryButton_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.DefaultExt = "dll";
			openFileDialog.RestoreDirectory = true;
			// The file dialog starts in the install root and restores the current directory when
			// closed.
			openFileDialog.InitialDirectory = InstallInfo.RootInstallDirectory;
			openFileDialog.Filter = ControllerUIResources.ExternalLibrariesFilter;
			openFileDialog.Title = ControllerUIResources.SelectExternalLibrary;

			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				string path = openFileDialog.FileName;
				// The chosen path is added checked and is not checked against existing items, so
				// the same path can appear twice.
				m_OptionalLibrariesListBox.Items.Add(path, CheckState.Checked);
			}
			openFileDialog.Dispose();
		}
		#endregion
	}
}

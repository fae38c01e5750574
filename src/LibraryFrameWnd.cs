/*
 * Hosts the editor window for a library container: a toolbar and menu routed through a
 * CommandRouter, a SoftwareControl tree view filling the main area, and docked auxiliary tabs for
 * logs, history, search and where-used results. The constructor builds the controls and the
 * LibraryDoc, and InitializeView then loads the container through its proxy. If the product
 * version is missing, InitializeView offers an upgrade dialog and reloads. Setting
 * LibraryContainer wires protection, on-disk-change and upgrade-choice events. Commands flow from
 * tagged menu items and buttons to the handlers registered in InitializeRouting, and most of them
 * act on ComponentDoc.CTS and refresh views through UpdateAllViews.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Security;

using QuataTro.Automation;
using QuataTro.Util;
using QuataTro.DocumentView;
using QuataTro.InternalInterfaces;
using QuataTro.UI.Sys;
using QuataTro.UI.SoftwareTree;
using QuataTro.UI.Controller;

namespace QuataTro.UI.Library
{
	/// <summary>
	/// Frame window for one library container; it also serves as history log, info window,
	/// where-used viewer and search window by forwarding those interface members to m_AuxTabs.
	/// </summary>
	public class LibraryFrameWnd : ComponentFrameWnd, ICommandTarget, IHistoryLog, IInfoWindow, IWhereUsedViewer, ISearchWindow
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem miFile;
		private System.Windows.Forms.MenuItem miEdit;
		private System.Windows.Forms.MenuItem miHelp;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.Panel viewArea;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolBarButton m_SaveButton;
		private System.Windows.Forms.ToolBarButton m_BackButton;
		private System.Windows.Forms.ToolBarButton separator1;
		private System.Windows.Forms.ToolBarButton m_ForwardButton;
		private System.Windows.Forms.ToolBarButton separator2;
		private System.Windows.Forms.ToolBarButton m_CutButton;
		private System.Windows.Forms.ToolBarButton separator3;
		private System.Windows.Forms.ToolBarButton m_CopyButton;
		private System.Windows.Forms.ToolBarButton m_PasteButton;
		private System.Windows.Forms.ToolBarButton m_DeleteButton;
		private System.Windows.Forms.ToolBarButton m_PrintButton;
		private System.Windows.Forms.ToolBarButton separator4;
		private System.Windows.Forms.ToolBarButton m_UndoButton;
		private System.Windows.Forms.ToolBarButton m_RedoButton;
		private System.Windows.Forms.ToolBarButton separator5;
		private System.Windows.Forms.MenuItem m_CopyMenuItem;
		private System.Windows.Forms.MenuItem m_CutMenuItem;
		private System.Windows.Forms.MenuItem m_PasteMenuItem;
		private System.Windows.Forms.MenuItem m_DeleteMenuItem;
		private System.Windows.Forms.MenuItem m_UndoMenuItem;
		private System.Windows.Forms.MenuItem m_RedoMenuItem;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem m_BuildMenuItem;
		private System.Windows.Forms.MenuItem m_SaveMenuItem;
		private System.Windows.Forms.MenuItem m_CloseMenuItem;
		private System.Windows.Forms.MenuItem m_PrintMenuItem;
		private System.Windows.Forms.ImageList m_ToolbarImageList;
		private System.Windows.Forms.ToolBarButton m_FinderButton;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem m_FindMenuItem;
		/// <summary>
		/// Current container; assign it only through the LibraryContainer property, so that event
		/// handlers are moved from the old instance to the new one.
		/// </summary>
		private ILibraryContainer m_LibraryContainer;
		private CommandRouter m_CommandRouter;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem4;
		private FloatingControlContainer floatingControlContainer1;
		/// <summary>
		/// Docked tab control created in InitializeComponent; ErrorContext, history and search
		/// members all dereference it, so it must exist before any of them run.
		/// </summary>
		private AuxTabs m_AuxTabs;
		private SplitterEx splitter1;
		private SoftwareControl m_SoftwareControl;
		private System.Windows.Forms.MenuItem m_View;
		private System.Windows.Forms.MenuItem m_GoBackMenuItem;
		private System.Windows.Forms.MenuItem m_GoForwardMenuItem;
		private System.Windows.Forms.MenuItem menuItemHelpAbout;
		private System.Windows.Forms.ToolBarButton m_ValidateButton;
		private System.Windows.Forms.ToolBarButton separator6;
		private System.Windows.Forms.MenuItem miLibrary;
		private System.Windows.Forms.MenuItem m_ValidateMenuItem;
		private System.Windows.Forms.MenuItem m_FileUpgradeMenuItem;
		private System.Windows.Forms.MenuItem m_ViewGlobalVarsMenuItem;
		private ISystem m_System;
		private System.Windows.Forms.HelpProvider m_HelpProvider;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem m_ToggleBookmarkMenuItem;
		private System.Windows.Forms.MenuItem m_NextBookmarkMenuItem;
		private System.Windows.Forms.MenuItem m_PreviousBookmarkMenuItem;
		private System.Windows.Forms.MenuItem m_ViewBookmarksMenuItem;
		private System.Windows.Forms.MenuItem m_SelectAllMenuItem;
		private System.Windows.Forms.MenuItem m_InsertMenuItem;
		/// <summary>
		/// Global-variables window; null while it is closed, set back to null by
		/// m_VariableGridWindow_Closed.
		/// </summary>
		private VariableGridWindow m_VariableGridWindow;
		private System.Windows.Forms.MenuItem m_RestorePasswordProtection;
		protected ISoftwareDetailViewFactory m_DetailViewFactory;
		/// <summary>
		/// Reentrancy guard for DocumentOnDiskChanged; true only while its warning dialog is open.
		/// </summary>
		private bool m_WarningUserAboutOnDiskModification = false;
		/// <summary>
		/// Open find window, or null; cleared by m_Finder_Closed so OnEditFind knows to create a
		/// new one.
		/// </summary>
		private Finder m_Finder;

		public ISoftwareDetailViewFactory DetailViewFactory
		{
			get { return m_DetailViewFactory; }
		}

		// static ctor - initialize type reference and storage mappings in diagram editor classes for special classes derived from BlockStorage
		static LibraryFrameWnd()
		{
			BlockwareEditor.BlockwareEditorControl.InitializeDiagramDataTypes();
		}

		/// <summary>
		/// Map from "library:userblock:variable" names to global IControllerVariable objects,
		/// refilled by BuildGlobalVarsHash and used as the grid's item source.
		/// </summary>
		private Hashtable m_GlobalVars = new Hashtable();

		/// <summary>
		/// Order matters: InitializeComponent must run before InitializeRouting and HowToGuides,
		/// because both use objects it creates (m_CommandRouter, menuItemHelpAbout). ErrorContext
		/// is assigned last because its setter calls into m_AuxTabs.
		/// </summary>
		public LibraryFrameWnd()
			: base()
		{
			// Created before the software control so the same factory can be handed to it below.
			m_DetailViewFactory = new LibraryDetailViewFactory(this);
			InitializeComponent();
			HowToGuides guide = new HowToGuides();
			guide.InsertMenuItems(menuItemHelpAbout, false, true, false);
			InitializeRouting();

			// Create the controls
			m_SoftwareControl = new SoftwareControl();
			m_SoftwareControl.Dock = System.Windows.Forms.DockStyle.Fill;
			m_SoftwareControl.Location = new System.Drawing.Point(0, 0);
			m_SoftwareControl.Name = "m_SoftwareControl";
			m_SoftwareControl.Size = new System.Drawing.Size(784, 335);
			m_SoftwareControl.TabIndex = 0;
			m_SoftwareControl.DetailViewFactory = m_DetailViewFactory;

			viewArea.Controls.Add(SoftwareControl);
			// Z-order index 0 makes the Fill-docked control lay out last, so it takes only the
			// space left by the bottom-docked splitter and auxiliary container.
			viewArea.Controls.SetChildIndex(SoftwareControl, 0);

			LibraryWhereUsedViewer whereUsedViewer = new LibraryWhereUsedViewer();
			whereUsedViewer.ComponentFrame = this;
			m_AuxTabs.WhereUsedViewer = whereUsedViewer;

			ComponentDoc = new LibraryDoc();
			// The container is attached later, in InitializeView, so ComponentDoc.Library stays
			// unset until then.
			m_LibraryContainer = null;
			ComponentDoc.Views.Add((IView)SoftwareControl);
			((IView)SoftwareControl).Document = ComponentDoc;

			// m_LibraryContainer is still null here, so the setter only passes this context to
			// m_AuxTabs.
			ErrorContext = new QuataTro.Util.ErrorContext();
		}

		/// <summary>
		/// Returns false, leaving the window unusable, when the base fails, the proxy is not a
		/// LibraryComponentProxy, the user declines an upgrade, loading yields no container, or a
		/// required product is missing. On success it binds the tree to the libraries, sets help,
		/// and registers m_AuxTabs as a view.
		/// </summary>
		public override bool InitializeView(Form parentForm, IWorkspace workspace, ComponentProxy component)
		{
			if (!base.InitializeView(parentForm, workspace, component))
				return false;

			m_System = workspace.Sys;

			// Clears any upgrade keys left in the shared ToolboxGlobal values before loading.
			ToolboxGlobal.Values.Remove("UpgradeVersion");
			ToolboxGlobal.Values.Remove("PreUpgradeVersion");

			bool modified = false;

			// get the library container proxy - this will create the object
			LibraryComponentProxy proxy = component as LibraryComponentProxy;
			if (proxy == null) return false;
			try
			{
				// ReadBlockLibraries(false, null) performs the first read of the libraries right
				// after the component loads.
				LibraryContainer = proxy.LoadComponent(ErrorContext, this) as ILibraryContainer;
				// load the library for the first time
				LibraryContainer.Libraries.ReadBlockLibraries(false, null);
			}
			catch (GEException gex)
			{
				// Only one exception chain is handled here: FailedToOpenComponent wrapping a
				// GEException that in turn wraps ProductVersionNotInstalled. Any other GEException
				// is rethrown unchanged.
				if (gex.ExceptionBaseText == ExceptionResources.FailedToOpenComponent &&
					gex.InnerException != null &&
					gex.InnerException is GEException &&
					gex.InnerException.InnerException != null &&
					gex.InnerException.InnerException is GEException &&
					((GEException)gex.InnerException.InnerException).ExceptionBaseText == ExceptionResources.ProductVersionNotInstalled)
				{
					// 1.0.1383
					// This productVersion was not found - ask for a new one to upgrade to
					try
					{
						UpgradeComponentOnOpenForm dlg = new UpgradeComponentOnOpenForm();
						// The inner exception's UserData is split on '|'. Index 1 becomes the
						// current version and index 2 the application; index 0 is not read.
						string[] terms =
							(((GEException)gex.InnerException.InnerException).UserData as string).Split(new char[] { '|' });
						dlg.CurrentVersion = terms[1];
						dlg.SetApplication = terms[2];
						dlg.ComponentType = proxy.LibraryType;
						dlg.ComponentTypeName = proxy.LibraryTypeName;

						using (WaitForm thisWaitForm = new WaitForm(WaitForm.Command.Suspend))
						{
							dlg.BringToFront();
							if (dlg.ShowDialog(this) != DialogResult.OK)
							{
								// Cancelling the dialog aborts the open.
								return false;
							}
						}

						// Stores the chosen version in ToolboxGlobal before calling LoadComponent
						// again, so that the reload runs after the user's choice is recorded.
						ToolboxGlobal.Values.SetValue("UpgradeVersion", dlg.UpgradeVersion);

						// this will refresh the object
						LibraryContainer = proxy.LoadComponent(ErrorContext, this) as ILibraryContainer;
						// this component has been upgraded, validate it.
						IErrorContext log = ErrorContext;
						LibraryContainer.Validate(ref log);
						// Makes the reloaded component show as modified below, via
						// SetModifiedNoUndo.
						modified = true;
					}
					catch (Exception ex)
					{
						ExceptionMessageBox.Show(this, ex);
						if (ex is GEFatalException)
							throw;
						return false;
					}
				}
				else
					throw;
			}

			ToolboxGlobal.Values.Remove("UpgradeVersion");
			ToolboxGlobal.Values.Remove("PreUpgradeVersion");

			if (LibraryContainer == null)
				return false;

			String badProduct = null;
			// badProduct is filled by the container and is formatted into the message together
			// with the library type and product version.
			if (!LibraryContainer.IsProductInstalledCorrectly(ref badProduct))
			{
				string msg = String.Format(LibraryComponentUIResources.ProductNotInstalled,
					LibraryContainer.LibraryType, LibraryContainer.ProductVersion, badProduct);
				MessageBox.Show(msg, Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			if (m_SoftwareControl != null)
				m_SoftwareControl.Target = LibraryContainer.Libraries;

			m_HelpProvider.HelpNamespace = LocalizedHelpFileName();
			m_HelpProvider.SetHelpNavigator(this, HelpNavigator.Topic);
			m_HelpProvider.SetHelpKeyword(this, "LibraryContainerEditor.htm");

			// Only the upgrade path reaches this with modified set, so a freshly upgraded
			// component opens already dirty without adding an undo step.
			if (modified)
				ComponentDoc.CTS.SetModifiedNoUndo();

			ComponentDoc.AddView(m_AuxTabs);
			ResetTitle();

			return true;
		}

		public new LibraryDoc ComponentDoc
		{
			get { return base.ComponentDoc as LibraryDoc; }
			set { base.ComponentDoc = value; }
		}

		/// <summary>
		/// Builds the help file root from the library type, so LibraryContainer must be non-null
		/// when it is read.
		/// </summary>
		public override string HelpFileRootName
		{
			get
			{
				string result = LibraryContainer.LibraryType.ToString();
				result += "_Editor";
				return result;
			}
		}

		public ILibraryContainer LibraryContainer
		{
			get { return m_LibraryContainer; }
			// The equality check prevents subscribing twice to the same container. Handlers are
			// removed from the old container before the swap and added to the new one after, so
			// assigning null (as Dispose does) detaches all four.
			set
			{
				if (m_LibraryContainer == value)
					return;

				if (LibraryContainer != null)
				{
					LibraryContainer.Protection.Authorize -= new AuthorizeEventHandler(Protection_Authorize);
					LibraryContainer.Protection.PasswordChanged -= new EventHandler(Protection_PasswordChanged);
					LibraryContainer.DocumentOnDiskChanged -= new FileSystemEventHandlerEx(LibraryContainer_DocumentOnDiskChanged);
					LibraryContainer.ExternalLibraryUpgradeChoice -= OnExternalLibraryUpgradeChoice;
				}

				m_LibraryContainer = value;
				// The same object is also pushed to the base class's root data object, the
				// document and the auxiliary tabs, so those stay consistent with
				// m_LibraryContainer.
				m_RootDataObject = value;
				ComponentDoc.Library = value;
				m_AuxTabs.Component = value;

				if (LibraryContainer != null)
				{
					LibraryContainer.Protection.Authorize += new AuthorizeEventHandler(Protection_Authorize);
					LibraryContainer.Protection.PasswordChanged += new EventHandler(Protection_PasswordChanged);
					LibraryContainer.DocumentOnDiskChanged += new FileSystemEventHandlerEx(LibraryContainer_DocumentOnDiskChanged);
					LibraryContainer.ExternalLibraryUpgradeChoice += OnExternalLibraryUpgradeChoice;
				}
			}
		}

		/// <summary>
		/// The container raises this event from outside the UI thread. BeginInvoke queues the real
		/// work on the UI thread, and the handle check skips the call when there is no live window
		/// handle to post to.
		/// </summary>
		private void LibraryContainer_DocumentOnDiskChanged(object sender, FileSystemEventArgs e, DateTime prevModTime)
		{
			if (IsHandleCreated && !IsDisposed)
			{ // 1.0.2296 crash fix
				this.BeginInvoke(new FileSystemEventHandlerEx(DocumentOnDiskChanged), new object[] { sender, e, prevModTime });
			}
		}
		/// <summary>
		/// Refreshes the title, then warns at most once per burst of notifications. The warning
		/// appears only if the file's current UTC write time differs from prevModTime, so a file
		/// changed and restored to the same timestamp produces no dialog.
		/// </summary>
		private void DocumentOnDiskChanged(object sender, FileSystemEventArgs e, DateTime prevModTime)
		{
			ResetTitle();

			// 1.0.1450.
			// We may be called more than once because the file was changed a few
			// times and returned back to the current time before we had a chance
			// to run here. So we better protect ourselves from multiple calls.
			if (!m_WarningUserAboutOnDiskModification)
			{
				m_WarningUserAboutOnDiskModification = true;
				// The modal dialog pumps messages, so further queued calls can arrive while it is
				// open; the flag makes them skip the warning, and finally resets it even if the
				// dialog throws.
				try
				{
					DateTime modTime = System.IO.File.GetLastWriteTimeUtc(e.FullPath);
					if (prevModTime != modTime)
					{
						string msg = String.Format(GlobalResources.ConfigModifiedOnDisk,
							m_LibraryContainer.Name);
						MessageBoxEx box = new MessageBoxEx();
						box.Text = Application.ProductName;
						box.Icon = this.Icon;
						box.MessageText = msg;
						box.UserIcon = MessageBoxIcon.Information;
						box.AddButton(GlobalResources.OK);
						box.ShowDialog(this);
					}
				}
				finally
				{
					m_WarningUserAboutOnDiskModification = false;
				}
			}
		}

		internal delegate void ProtectionAuthorizeDlgt(object sender, AuthorizeEventArgs e);
		/// <summary>
		/// Invoke, unlike BeginInvoke, blocks the raising thread until the dialog closes, so
		/// anything EnterPasswordDialog writes into e is present when the event returns.
		/// </summary>
		private void Protection_Authorize(object sender, AuthorizeEventArgs e)
		{
			if (InvokeRequired)
			{
				ProtectionAuthorizeDlgt dlgt = new ProtectionAuthorizeDlgt(Protection_Authorize);
				object[] args = new object[] { sender, e };
				Invoke(dlgt, args);
			}
			else
			{
				EnterPasswordDialog dlg = new EnterPasswordDialog(e);
				dlg.ShowDialog(this);
			}
		}

		private void Protection_PasswordChanged(object sender, EventArgs e)
		{
			ComponentDoc.CTS.SetModifiedNoUndo(false);
		}

		public override IErrorContext ErrorContext
		{
			get { return base.ErrorContext; }
			// Propagates the context to the container (when one is set) and to the auxiliary tabs,
			// then shows the log tab with the clear argument false.
			set
			{
				base.ErrorContext = value;
				if (m_LibraryContainer != null)
					m_LibraryContainer.ErrorContext = value;
				m_AuxTabs.ErrorContext = m_ErrorContext;
				m_AuxTabs.ActivateLogTab(false);
			}
		}

		public CommandRouter CommandRouter
		{
			get { return m_CommandRouter; }
		}

		/// <summary>
		/// Every command name registered here must match the tag that InitializeComponent sets with
		/// SetCmdTag on a menu item or button. Handlers given an UpdateHandler are enabled or
		/// disabled by it; the others take the router's default.
		/// </summary>
		public void InitializeRouting()
		{
			m_CommandRouter.Host = this;
			m_CommandRouter.OnExecuted += new CommandRouter.ExecuteHandler(this.OnCommandExecuted);

			m_CommandRouter.AddHandler("FileSave",
				new UICommand.ExecuteHandler(OnFileSave),
				new UICommand.UpdateHandler(OnUpdateFileSave));

			m_CommandRouter.AddHandler("FileUpgrade",
				new UICommand.ExecuteHandler(this.OnFileUpgrade),
				new UICommand.UpdateHandler(this.OnUpdateFileUpgrade));

			m_CommandRouter.AddHandler("FileClose",
				new UICommand.ExecuteHandler(OnFileClose));

			m_CommandRouter.AddHandler("EditUndo",
				new UICommand.ExecuteHandler(OnEditUndo),
				new UICommand.UpdateHandler(OnUpdateEditUndo));

			m_CommandRouter.AddHandler("EditRedo",
				new UICommand.ExecuteHandler(OnEditRedo),
				new UICommand.UpdateHandler(OnUpdateEditRedo));

			m_CommandRouter.AddHandler("GoBack",
				new UICommand.ExecuteHandler(OnGoBack),
				new UICommand.UpdateHandler(OnUpdateGoBack));

			m_CommandRouter.AddHandler("GoForward",
				new UICommand.ExecuteHandler(OnGoForward),
				new UICommand.UpdateHandler(OnUpdateGoForward));

			m_CommandRouter.AddHandler("FilePrint",
				new UICommand.ExecuteHandler(OnFilePrint),
				new UICommand.UpdateHandler(OnUpdateFilePrint));

			m_CommandRouter.AddHandler("EditFind",
				new UICommand.ExecuteHandler(OnEditFind));

			// ******************************** Bookmarks ********************************
			m_CommandRouter.AddHandler("ToggleBookmark",
				new UICommand.ExecuteHandler(OnToggleBookmark));
			m_CommandRouter.AddHandler("NextBookmark",
				new UICommand.ExecuteHandler(OnGotoNextBookmark),
				new UICommand.UpdateHandler(OnUpdateGotoNextBookmark));

			m_CommandRouter.AddHandler("PreviousBookmark",
				new UICommand.ExecuteHandler(OnGotoPreviousBookmark),
				new UICommand.UpdateHandler(OnUpdateGotoPreviousBookmark));
			m_CommandRouter.AddHandler("ViewBookmarks",
				new UICommand.ExecuteHandler(OnViewBookmarks));
			// ******************************** end of Bookmarks ********************************

			m_CommandRouter.AddHandler("LibraryValidate",
				new UICommand.ExecuteHandler(OnLibraryValidate));

			m_CommandRouter.AddHandler("HelpAbout",
				new UICommand.ExecuteHandler(OnHelpAbout));

			m_CommandRouter.AddHandler("ViewGlobalVars",
				new UICommand.ExecuteHandler(OnViewGlobalVars));

			m_CommandRouter.AddHandler("RestorePasswordProtection",
				new UICommand.ExecuteHandler(OnRestorePasswordProtection));
		}

		public void UninitializeRouting()
		{
			if (CommandRouter != null)
			{
				CommandRouter.Dispose();
			}
		}

		/// <summary>
		/// Asks for confirmation, then flushes the stored passwords of a RootProtection. Undo and
		/// redo histories are cleared rather than recording an undo step, and the document is not
		/// marked modified.
		/// </summary>
		protected void OnRestorePasswordProtection(UICommand cmd)
		{
			if ((LibraryContainer == null) || (LibraryContainer.Protection == null))
				return;

			RootProtection prot = LibraryContainer.Protection as RootProtection;
			if (prot != null)
			{
				string msg = ControllerUIResources.RestorePasswordProtection;
				if (MessageBox.Show(msg, Application.ProductName,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}

				// we can't undo this action, so just clear undo history, and don't set the file to be dirty
				ComponentDoc.CTS.ClearUndoHistory();
				ComponentDoc.CTS.ClearRedoHistory();

				prot.FlushPasswords();

				ComponentDoc.UpdateAllViews(this, null, UpdateFlag.ChildGridRefreshCompletely);
			}
		}

		public IVariable WhereUsedVariable
		{
			get
			{
				return this.m_AuxTabs.WhereUsedVariable;
			}
			set
			{
				this.m_AuxTabs.WhereUsedVariable = value;
			}
		}

		/// <summary>
		/// Routing is torn down first. Assigning LibraryContainer = null after ReleaseComponent
		/// also unhooks this window from the container's events.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				UninitializeRouting();

				if (components != null)
				{
					components.Dispose();
				}
				if (m_AuxTabs != null && !m_AuxTabs.IsDisposed)
				{
					m_AuxTabs.Dispose();
				}
				if (m_LibraryContainer != null)
				{
					m_LibraryContainer.TheSystem.ReleaseComponent(m_LibraryContainer, this);
					LibraryContainer = null;
				}
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Second phase of navigation. Each editor handles the last phase independently.
		/// </summary>
		public override bool NavigateToPhase2(QuataTro.Automation.Locator loc, int level)
		{
			// level indexes the locator's elements. Example: with loc.Count 3, level 2 ends here
			// with true, while level 1 passes level 2 to the software control.
			if (level == loc.Count - 1)
			{
				return true;
			}
			return m_SoftwareControl.NavigateTo(loc, ++level);
		}

		public UserControl AuxPanel
		{
			get
			{
				return floatingControlContainer1;
			}
		}

		public SplitterEx AuxSplitter
		{
			get
			{
				return this.splitter1;
			}
		}

		/// <summary>
		/// Menu items and toolbar buttons are linked to handlers only through SetCmdTag names;
		/// empty tags mark separators and submenu headers. Undo and Redo buttons use DropDownButton
		/// style, which raises ButtonDropDown. The EditCut, EditCopy, EditPaste, EditDelete,
		/// EditSelectAll and EditInsert tags are registered by none of the AddHandler calls in
		/// InitializeRouting. ImageIndex values refer to m_ToolbarImageList order, not button order
		/// (Validate 11, Find 10).
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LibraryFrameWnd));
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.miFile = new System.Windows.Forms.MenuItem();
			this.m_SaveMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.m_FileUpgradeMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.m_CloseMenuItem = new System.Windows.Forms.MenuItem();
			this.m_PrintMenuItem = new System.Windows.Forms.MenuItem();
			this.miEdit = new System.Windows.Forms.MenuItem();
			this.m_UndoMenuItem = new System.Windows.Forms.MenuItem();
			this.m_RedoMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.m_CutMenuItem = new System.Windows.Forms.MenuItem();
			this.m_CopyMenuItem = new System.Windows.Forms.MenuItem();
			this.m_PasteMenuItem = new System.Windows.Forms.MenuItem();
			this.m_DeleteMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.m_FindMenuItem = new System.Windows.Forms.MenuItem();
			this.m_SelectAllMenuItem = new System.Windows.Forms.MenuItem();
			this.m_InsertMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.m_ToggleBookmarkMenuItem = new System.Windows.Forms.MenuItem();
			this.m_NextBookmarkMenuItem = new System.Windows.Forms.MenuItem();
			this.m_PreviousBookmarkMenuItem = new System.Windows.Forms.MenuItem();
			this.m_ViewBookmarksMenuItem = new System.Windows.Forms.MenuItem();
			this.m_View = new System.Windows.Forms.MenuItem();
			this.m_GoBackMenuItem = new System.Windows.Forms.MenuItem();
			this.m_GoForwardMenuItem = new System.Windows.Forms.MenuItem();
			this.m_ViewGlobalVarsMenuItem = new System.Windows.Forms.MenuItem();
			this.miLibrary = new System.Windows.Forms.MenuItem();
			this.m_ValidateMenuItem = new System.Windows.Forms.MenuItem();
			this.m_RestorePasswordProtection = new System.Windows.Forms.MenuItem();
			this.miHelp = new System.Windows.Forms.MenuItem();
			this.menuItemHelpAbout = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.m_BuildMenuItem = new System.Windows.Forms.MenuItem();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.m_SaveButton = new System.Windows.Forms.ToolBarButton();
			this.separator1 = new System.Windows.Forms.ToolBarButton();
			this.m_PrintButton = new System.Windows.Forms.ToolBarButton();
			this.separator2 = new System.Windows.Forms.ToolBarButton();
			this.m_BackButton = new System.Windows.Forms.ToolBarButton();
			this.m_ForwardButton = new System.Windows.Forms.ToolBarButton();
			this.separator3 = new System.Windows.Forms.ToolBarButton();
			this.m_UndoButton = new System.Windows.Forms.ToolBarButton();
			this.m_RedoButton = new System.Windows.Forms.ToolBarButton();
			this.separator4 = new System.Windows.Forms.ToolBarButton();
			this.m_CutButton = new System.Windows.Forms.ToolBarButton();
			this.m_CopyButton = new System.Windows.Forms.ToolBarButton();
			this.m_PasteButton = new System.Windows.Forms.ToolBarButton();
			this.m_DeleteButton = new System.Windows.Forms.ToolBarButton();
			this.separator5 = new System.Windows.Forms.ToolBarButton();
			this.m_ValidateButton = new System.Windows.Forms.ToolBarButton();
			this.separator6 = new System.Windows.Forms.ToolBarButton();
			this.m_FinderButton = new System.Windows.Forms.ToolBarButton();
			this.m_ToolbarImageList = new System.Windows.Forms.ImageList(this.components);
			this.viewArea = new System.Windows.Forms.Panel();
			this.splitter1 = new QuataTro.Util.SplitterEx();
			this.floatingControlContainer1 = new QuataTro.Util.FloatingControlContainer();
			this.m_AuxTabs = new QuataTro.UI.Sys.AuxTabs();
			this.m_CommandRouter = new DocumentView.CommandRouter();
			this.m_HelpProvider = new System.Windows.Forms.HelpProvider();
			this.viewArea.SuspendLayout();
			this.floatingControlContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.miFile,
																					  this.miEdit,
																					  this.m_View,
																					  this.miLibrary,
																					  this.miHelp});
			// 
			// miFile
			// 
			this.m_CommandRouter.SetCmdTag(this.miFile, "");
			this.miFile.Index = 0;
			this.miFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.m_SaveMenuItem,
																				   this.menuItem2,
																				   this.m_FileUpgradeMenuItem,
																				   this.m_PrintMenuItem,
																				   this.menuItem4,
																				   this.m_CloseMenuItem});
			this.miFile.Text = "&File";
			// 
			// m_SaveMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_SaveMenuItem, "FileSave");
			this.m_SaveMenuItem.Index = 0;
			this.m_SaveMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.m_SaveMenuItem.Text = "&Save";
			// 
			// menuItem2
			// 
			this.m_CommandRouter.SetCmdTag(this.menuItem2, "");
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "-";
			// 
			// m_FileUpgradeMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_FileUpgradeMenuItem, "FileUpgrade");
			this.m_FileUpgradeMenuItem.Index = 2;
			this.m_FileUpgradeMenuItem.Text = "Upgrade...";
			// 
			// menuItem4
			// 
			this.m_CommandRouter.SetCmdTag(this.menuItem4, "");
			this.menuItem4.Index = 4;
			this.menuItem4.Text = "-";
			// 
			// m_CloseMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_CloseMenuItem, "FileClose");
			this.m_CloseMenuItem.Index = 5;
			this.m_CloseMenuItem.Shortcut = System.Windows.Forms.Shortcut.AltF4;
			this.m_CloseMenuItem.Text = "&Close";
			// 
			// m_PrintMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_PrintMenuItem, "FilePrint");
			this.m_PrintMenuItem.Index = 3;
			this.m_PrintMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.m_PrintMenuItem.Text = "&Print";
			// 
			// miEdit
			// 
			this.m_CommandRouter.SetCmdTag(this.miEdit, "");
			this.miEdit.Index = 1;
			this.miEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.m_UndoMenuItem,
																				   this.m_RedoMenuItem,
																				   this.menuItem5,
																				   this.m_CutMenuItem,
																				   this.m_CopyMenuItem,
																				   this.m_PasteMenuItem,
																				   this.m_DeleteMenuItem,
																				   this.menuItem3,
																				   this.m_FindMenuItem,
																				   this.m_SelectAllMenuItem,
																				   this.m_InsertMenuItem,
																				   this.menuItem6});
			this.miEdit.Text = "&Edit";
			// 
			// m_UndoMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_UndoMenuItem, "EditUndo");
			this.m_UndoMenuItem.Index = 0;
			this.m_UndoMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			this.m_UndoMenuItem.Text = "&Undo";
			// 
			// m_RedoMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_RedoMenuItem, "EditRedo");
			this.m_RedoMenuItem.Index = 1;
			this.m_RedoMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
			this.m_RedoMenuItem.Text = "&Redo";
			// 
			// menuItem5
			// 
			this.m_CommandRouter.SetCmdTag(this.menuItem5, "");
			this.menuItem5.Index = 2;
			this.menuItem5.Text = "-";
			// 
			// m_CutMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_CutMenuItem, "EditCut");
			this.m_CutMenuItem.Index = 3;
			this.m_CutMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.m_CutMenuItem.Text = "&Cut";
			// 
			// m_CopyMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_CopyMenuItem, "EditCopy");
			this.m_CopyMenuItem.Index = 4;
			this.m_CopyMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.m_CopyMenuItem.Text = "Cop&y";
			// 
			// m_PasteMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_PasteMenuItem, "EditPaste");
			this.m_PasteMenuItem.Index = 5;
			this.m_PasteMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.m_PasteMenuItem.Text = "&Paste";
			// 
			// m_DeleteMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_DeleteMenuItem, "EditDelete");
			this.m_DeleteMenuItem.Index = 6;
			this.m_DeleteMenuItem.Shortcut = System.Windows.Forms.Shortcut.Del;
			this.m_DeleteMenuItem.Text = "&Delete";
			// 
			// menuItem3
			// 
			this.m_CommandRouter.SetCmdTag(this.menuItem3, "");
			this.menuItem3.Index = 7;
			this.menuItem3.Text = "-";
			// 
			// m_FindMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_FindMenuItem, "EditFind");
			this.m_FindMenuItem.Index = 8;
			this.m_FindMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.m_FindMenuItem.Text = "&Find ...";
			// 
			// m_SelectAllMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_SelectAllMenuItem, "EditSelectAll");
			this.m_SelectAllMenuItem.Index = 9;
			this.m_SelectAllMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.m_SelectAllMenuItem.Text = "Select &All";
			// 
			// m_InsertMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_InsertMenuItem, "EditInsert");
			this.m_InsertMenuItem.Index = 10;
			this.m_InsertMenuItem.Shortcut = System.Windows.Forms.Shortcut.Ins;
			this.m_InsertMenuItem.Text = "&Insert";
			// 
			// menuItem6
			// 
			this.m_CommandRouter.SetCmdTag(this.menuItem6, "");
			this.menuItem6.Index = 11;
			this.menuItem6.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.m_ToggleBookmarkMenuItem,
																					  this.m_NextBookmarkMenuItem,
																					  this.m_PreviousBookmarkMenuItem,
																					  this.m_ViewBookmarksMenuItem});
			this.menuItem6.Text = "Bookmarks";
			// 
			// m_ToggleBookmarkMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_ToggleBookmarkMenuItem, "ToggleBookmark");
			this.m_ToggleBookmarkMenuItem.Index = 0;
			this.m_ToggleBookmarkMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlF2;
			this.m_ToggleBookmarkMenuItem.Text = "Toggle Bookmark";
			// 
			// m_NextBookmarkMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_NextBookmarkMenuItem, "NextBookmark");
			this.m_NextBookmarkMenuItem.Index = 1;
			this.m_NextBookmarkMenuItem.Shortcut = System.Windows.Forms.Shortcut.F2;
			this.m_NextBookmarkMenuItem.Text = "Goto Next Bookmark";
			// 
			// m_PreviousBookmarkMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_PreviousBookmarkMenuItem, "PreviousBookmark");
			this.m_PreviousBookmarkMenuItem.Index = 2;
			this.m_PreviousBookmarkMenuItem.Shortcut = System.Windows.Forms.Shortcut.AltF2;
			this.m_PreviousBookmarkMenuItem.Text = "Goto Previous Bookmark";
			// 
			// m_ViewBookmarksMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_ViewBookmarksMenuItem, "ViewBookmarks");
			this.m_ViewBookmarksMenuItem.Index = 3;
			this.m_ViewBookmarksMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftB;
			this.m_ViewBookmarksMenuItem.Text = "View Bookmarks...";
			// 
			// m_View
			// 
			this.m_CommandRouter.SetCmdTag(this.m_View, "");
			this.m_View.Index = 2;
			this.m_View.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.m_GoBackMenuItem,
																				   this.m_GoForwardMenuItem,
																				   this.m_ViewGlobalVarsMenuItem});
			this.m_View.Text = "&View";
			// 
			// m_GoBackMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_GoBackMenuItem, "GoBack");
			this.m_GoBackMenuItem.Index = 0;
			this.m_GoBackMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlF3;
			this.m_GoBackMenuItem.Text = "Go Back";
			// 
			// m_GoForwardMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_GoForwardMenuItem, "GoForward");
			this.m_GoForwardMenuItem.Index = 1;
			this.m_GoForwardMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlF4;
			this.m_GoForwardMenuItem.Text = "Go Forward";
			// 
			// m_ViewGlobalVarsMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_ViewGlobalVarsMenuItem, "ViewGlobalVars");
			this.m_ViewGlobalVarsMenuItem.Index = 2;
			this.m_ViewGlobalVarsMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
			this.m_ViewGlobalVarsMenuItem.Text = "Global Variables";
			// 
			// miLibrary
			// 
			this.m_CommandRouter.SetCmdTag(this.miLibrary, "");
			this.miLibrary.Index = 3;
			this.miLibrary.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.m_ValidateMenuItem,
																					  this.m_RestorePasswordProtection});
			this.miLibrary.Text = "&Library";
			// 
			// m_ValidateMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_ValidateMenuItem, "LibraryValidate");
			this.m_ValidateMenuItem.Index = 0;
			this.m_ValidateMenuItem.Text = "&Validate";
			// 
			// m_RestorePasswordProtection
			// 
			this.m_CommandRouter.SetCmdTag(this.m_RestorePasswordProtection, "RestorePasswordProtection");
			this.m_RestorePasswordProtection.Index = 1;
			this.m_RestorePasswordProtection.Text = "&Restore Password Protection";
			// 
			// miHelp
			// 
			this.m_CommandRouter.SetCmdTag(this.miHelp, "");
			this.miHelp.Index = 4;
			this.miHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.menuItemHelpAbout});
			this.miHelp.Text = "&Help";
			// 
			// menuItemHelpAbout
			// 
			this.m_CommandRouter.SetCmdTag(this.menuItemHelpAbout, "HelpAbout");
			this.menuItemHelpAbout.Index = 0;
			this.menuItemHelpAbout.Text = "&About";
			// 
			// menuItem1
			// 
			this.m_CommandRouter.SetCmdTag(this.menuItem1, "");
			this.menuItem1.Index = -1;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.m_BuildMenuItem});
			this.menuItem1.Text = "Library";
			// 
			// m_BuildMenuItem
			// 
			this.m_CommandRouter.SetCmdTag(this.m_BuildMenuItem, "");
			this.m_BuildMenuItem.Index = 0;
			this.m_BuildMenuItem.Text = "Build";
			// 
			// toolBar1
			// 
			this.m_CommandRouter.SetCmdTag(this.toolBar1, "");
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.m_SaveButton,
																						this.separator1,
																						this.m_PrintButton,
																						this.separator2,
																						this.m_BackButton,
																						this.m_ForwardButton,
																						this.separator3,
																						this.m_UndoButton,
																						this.m_RedoButton,
																						this.separator4,
																						this.m_CutButton,
																						this.m_CopyButton,
																						this.m_PasteButton,
																						this.m_DeleteButton,
																						this.separator5,
																						this.m_ValidateButton,
																						this.separator6,
																						this.m_FinderButton});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.m_ToolbarImageList;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(768, 28);
			this.toolBar1.TabIndex = 4;
			this.toolBar1.ButtonDropDown += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonDropDown);
			// 
			// m_SaveButton
			// 
			this.m_CommandRouter.SetCmdTag(this.m_SaveButton, "FileSave");
			this.m_SaveButton.ImageIndex = 0;
			this.m_SaveButton.Name = "m_SaveButton";
			this.m_SaveButton.Tag = "";
			this.m_SaveButton.ToolTipText = "Save configuration";
			// 
			// separator1
			// 
			this.m_CommandRouter.SetCmdTag(this.separator1, "");
			this.separator1.Name = "separator1";
			this.separator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// m_PrintButton
			// 
			this.m_CommandRouter.SetCmdTag(this.m_PrintButton, "FilePrint");
			this.m_PrintButton.ImageIndex = 1;
			this.m_PrintButton.Name = "m_PrintButton";
			this.m_PrintButton.ToolTipText = "Print";
			this.m_PrintButton.Visible = true;
			// 
			// separator2
			// 
			this.m_CommandRouter.SetCmdTag(this.separator2, "");
			this.separator2.Name = "separator2";
			this.separator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.separator2.Visible = true;
			// 
			// m_BackButton
			// 
			this.m_CommandRouter.SetCmdTag(this.m_BackButton, "GoBack");
			this.m_BackButton.ImageIndex = 2;
			this.m_BackButton.Name = "m_BackButton";
			this.m_BackButton.ToolTipText = "Navigate Back (Ctrl+F3)";
			// 
			// m_ForwardButton
			// 
			this.m_CommandRouter.SetCmdTag(this.m_ForwardButton, "GoForward");
			this.m_ForwardButton.ImageIndex = 3;
			this.m_ForwardButton.Name = "m_ForwardButton";
			this.m_ForwardButton.ToolTipText = "Navigate Forward (Ctrl+F4)";
			// 
			// separator3
			// 
			this.m_CommandRouter.SetCmdTag(this.separator3, "");
			this.separator3.Name = "separator3";
			this.separator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// m_UndoButton
			// 
			this.m_CommandRouter.SetCmdTag(this.m_UndoButton, "EditUndo");
			this.m_UndoButton.ImageIndex = 4;
			this.m_UndoButton.Name = "m_UndoButton";
			this.m_UndoButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.m_UndoButton.ToolTipText = "Undo";
			// 
			// m_RedoButton
			// 
			this.m_CommandRouter.SetCmdTag(this.m_RedoButton, "EditRedo");
			this.m_RedoButton.ImageIndex = 5;
			this.m_RedoButton.Name = "m_RedoButton";
			this.m_RedoButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.m_RedoButton.ToolTipText = "Redo";
			// 
			// separator4
			// 
			this.m_CommandRouter.SetCmdTag(this.separator4, "");
			this.separator4.Name = "separator4";
			this.separator4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// m_CutButton
			// 
			this.m_CommandRouter.SetCmdTag(this.m_CutButton, "EditCut");
			this.m_CutButton.ImageIndex = 6;
			this.m_CutButton.Name = "m_CutButton";
			this.m_CutButton.ToolTipText = "Cut";
			// 
			// m_CopyButton
			// 
			this.m_CommandRouter.SetCmdTag(this.m_CopyButton, "EditCopy");
			this.m_CopyButton.ImageIndex = 7;
			this.m_CopyButton.Name = "m_CopyButton";
			this.m_CopyButton.ToolTipText = "Copy";
			// 
			// m_PasteButton
			// 
			this.m_CommandRouter.SetCmdTag(this.m_PasteButton, "EditPaste");
			this.m_PasteButton.ImageIndex = 8;
			this.m_PasteButton.Name = "m_PasteButton";
			this.m_PasteButton.ToolTipText = "Paste";
			// 
			// m_DeleteButton
			// 
			this.m_CommandRouter.SetCmdTag(this.m_DeleteButton, "EditDelete");
			this.m_DeleteButton.ImageIndex = 9;
			this.m_DeleteButton.Name = "m_DeleteButton";
			this.m_DeleteButton.ToolTipText = "Delete";
			// 
			// separator5
			// 
			this.m_CommandRouter.SetCmdTag(this.separator5, "");
			this.separator5.Name = "separator5";
			this.separator5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// m_ValidateButton
			// 
			this.m_CommandRouter.SetCmdTag(this.m_ValidateButton, "LibraryValidate");
			this.m_ValidateButton.ImageIndex = 11;
			this.m_ValidateButton.Name = "m_ValidateButton";
			this.m_ValidateButton.ToolTipText = "Validate configuration";
			// 
			// separator6
			// 
			this.m_CommandRouter.SetCmdTag(this.separator6, "");
			this.separator6.Name = "separator6";
			this.separator6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// m_FinderButton
			// 
			this.m_CommandRouter.SetCmdTag(this.m_FinderButton, "EditFind");
			this.m_FinderButton.ImageIndex = 10;
			this.m_FinderButton.Name = "m_FinderButton";
			this.m_FinderButton.ToolTipText = "Find";
			// 
			// m_ToolbarImageList
			// 
			this.m_ToolbarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ToolbarImageList.ImageStream")));
			this.m_ToolbarImageList.TransparentColor = System.Drawing.SystemColors.Control;
			this.m_ToolbarImageList.Images.SetKeyName(0, "");
			this.m_ToolbarImageList.Images.SetKeyName(1, "");
			this.m_ToolbarImageList.Images.SetKeyName(2, "");
			this.m_ToolbarImageList.Images.SetKeyName(3, "");
			this.m_ToolbarImageList.Images.SetKeyName(4, "");
			this.m_ToolbarImageList.Images.SetKeyName(5, "");
			this.m_ToolbarImageList.Images.SetKeyName(6, "");
			this.m_ToolbarImageList.Images.SetKeyName(7, "");
			this.m_ToolbarImageList.Images.SetKeyName(8, "");
			this.m_ToolbarImageList.Images.SetKeyName(9, "");
			this.m_ToolbarImageList.Images.SetKeyName(10, "");
			this.m_ToolbarImageList.Images.SetKeyName(11, "");
			// 
			// viewArea
			// 
			this.viewArea.BackColor = System.Drawing.SystemColors.Control;
			this.viewArea.Controls.Add(this.splitter1);
			this.viewArea.Controls.Add(this.floatingControlContainer1);
			this.viewArea.Dock = System.Windows.Forms.DockStyle.Fill;
			this.viewArea.Location = new System.Drawing.Point(0, 28);
			this.viewArea.Name = "viewArea";
			this.viewArea.Size = new System.Drawing.Size(768, 461);
			this.viewArea.TabIndex = 4;
			// 
			// splitter1
			// 
			this.splitter1.AccentColor = System.Drawing.SystemColors.ControlLightLight;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.FillColor = System.Drawing.SystemColors.Control;
			this.splitter1.Location = new System.Drawing.Point(0, 312);
			this.splitter1.Name = "splitter1";
			this.splitter1.ShadeColor = System.Drawing.SystemColors.ControlDark;
			this.splitter1.Size = new System.Drawing.Size(768, 5);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// floatingControlContainer1
			// 
			this.floatingControlContainer1.Controls.Add(this.m_AuxTabs);
			this.floatingControlContainer1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.floatingControlContainer1.Location = new System.Drawing.Point(0, 317);
			this.floatingControlContainer1.Name = "floatingControlContainer1";
			this.floatingControlContainer1.Size = new System.Drawing.Size(768, 144);
			this.floatingControlContainer1.TabIndex = 0;
			this.floatingControlContainer1.TrackParentTab = true;
			this.floatingControlContainer1.VerticalLayout = false;
			// 
			// m_AuxTabs
			// 
			this.m_AuxTabs.Caption = "Auxiliary Windows";
			this.m_AuxTabs.Component = null;
			this.m_AuxTabs.ComponentFrame = this;
			this.m_AuxTabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_AuxTabs.Document = null;
			this.m_AuxTabs.EqualSize = true;
			this.m_AuxTabs.ErrorContext = null;
			this.m_AuxTabs.FindResultsTabVisible = true;
			this.m_AuxTabs.HistoryPosition = 0;
			this.m_AuxTabs.HistoryTabVisible = true;
			this.m_AuxTabs.Host = null;
			this.m_AuxTabs.IdealSize = new System.Drawing.Size(0, 0);
			this.m_AuxTabs.Index = 0;
			this.m_AuxTabs.InfoWindowVisible = true;
			this.m_AuxTabs.Location = new System.Drawing.Point(0, 0);
			this.m_AuxTabs.Name = "m_AuxTabs";
			this.m_AuxTabs.Resizable = false;
			this.m_AuxTabs.Size = new System.Drawing.Size(768, 144);
			this.m_AuxTabs.StatusWindowVisible = false;
			this.m_AuxTabs.TabIndex = 0;
			this.m_AuxTabs.WhereUsedVariable = null;
			this.m_AuxTabs.WhereUsedTabVisible = true;
			// 
			// m_CommandRouter
			// 
			this.m_CommandRouter.Host = null;
			this.m_CommandRouter.UpdateInvisibleItems = false;
			// 
			// LibraryFrameWnd
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(768, 489);
			this.Controls.Add(this.viewArea);
			this.Controls.Add(this.toolBar1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "LibraryFrameWnd";
			this.Text = "LibraryFrameWnd";
			this.viewArea.ResumeLayout(false);
			this.floatingControlContainer1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public System.Windows.Forms.Control SoftwareControl
		{
			get { return m_SoftwareControl; }
		}

		/// <summary>
		/// Prints the objects selected in the tree. With no selection, the whole Libraries
		/// collection is printed instead.
		/// </summary>
		protected void OnFilePrint(UICommand cmd)
		{
			ArrayList objects = m_SoftwareControl.SoftwareTree.GetSelectedDataObjects();
			if (objects.Count == 0)
			{
				objects.Add(m_LibraryContainer.Libraries);
			}
			LibraryPrinter printer = new LibraryPrinter(m_LibraryContainer, objects);
			printer.Print(this, null);
		}

		protected void OnUpdateFilePrint(UICommand cmd)
		{
			cmd.Visible = true;
			cmd.Enabled = true;
		}

		/// <summary>
		/// Exceptions from Undo are shown to the user instead of escaping the command handler;
		/// OnEditRedo does the same for Redo.
		/// </summary>
		protected void OnEditUndo(UICommand cmd)
		{
			try
			{
				ComponentDoc.CTS.Undo();
			}
			catch (Exception ex)
			{
				ExceptionMessageBox.Show(this, ex);
			}
		}

		protected void OnUpdateEditUndo(UICommand cmd)
		{
			cmd.Enabled = ComponentDoc.CTS.CanUndo();
		}

		protected void OnEditRedo(UICommand cmd)
		{
			try
			{
				ComponentDoc.CTS.Redo();
			}
			catch (Exception ex)
			{
				ExceptionMessageBox.Show(this, ex);
			}
		}

		protected void OnUpdateEditRedo(UICommand cmd)
		{
			cmd.Enabled = ComponentDoc.CTS.CanRedo();
		}

		/// <summary>
		/// HistoryPosition counts back from the newest entry, so going back increments it and going
		/// forward decrements it.
		/// </summary>
		protected void OnGoBack(UICommand cmd)
		{
			HistoryPosition++;
		}

		protected void OnUpdateGoBack(UICommand cmd)
		{
			// Example: with 3 entries, positions 0 and 1 allow Back, but at position 2 (the
			// oldest) Back is disabled; Forward is enabled at any position above 0.
			cmd.Enabled = (HistoryPosition < HistoryCount - 1 && HistoryCount > 1);
		}

		protected void OnGoForward(UICommand cmd)
		{
			HistoryPosition--;
		}

		protected void OnUpdateGoForward(UICommand cmd)
		{
			cmd.Enabled = HistoryPosition > 0;
		}

		/// <summary>
		/// Runs only after the wizard returns OK with a non-empty version. A fresh ErrorContext
		/// gives the upgrade its own log. Non-fatal exceptions are shown and execution continues,
		/// so the document is still marked modified and views are told of an ObjectModified and
		/// ChildGridStatusUpdate.
		/// </summary>
		protected void OnFileUpgrade(UICommand cmd)
		{
			LibraryUpgradeWizard wizard = new LibraryUpgradeWizard(LibraryContainer);

			if (wizard.ShowDialog() == DialogResult.OK)
			{
				// user might cancel
				if (wizard.UpgradeVersion != null && wizard.UpgradeVersion != String.Empty)
				{
					WaitCursor saveWaitCursor = new WaitCursor(this);
					try
					{
						m_AuxTabs.ActivateLogTab(true);

						ErrorContext = new QuataTro.Util.ErrorContext();
						try
						{
							LibraryContainer.Upgrade(wizard.UpgradeVersion, ErrorContext);
						}
						catch (Exception ex)
						{
							ExceptionMessageBox.Show(this, ex);
							if (ex is GEFatalException)
								throw;
						}

						ComponentDoc.CTS.SetModifiedNoUndo(true);
						ComponentDoc.UpdateAllViews(this, LibraryContainer,
							UpdateFlag.ObjectModified | UpdateFlag.ChildGridStatusUpdate);

					}
					finally
					{
						// The wait cursor is disposed on every path, including when a fatal
						// exception is rethrown.
						if (saveWaitCursor != null)
							saveWaitCursor.Dispose();
					}

				}
			}
		}

		protected void OnUpdateFileUpgrade(UICommand cmd)
		{
			cmd.Enabled = LibraryContainer != null && ! LibraryContainer.ReadOnly;
		}

		/// <summary>
		/// Shows the search results tab, then reuses a live finder if one exists. Otherwise it
		/// creates a new finder whose results' AddEvent feeds m_AuxTabs.SearchResults.
		/// </summary>
		protected void OnEditFind(UICommand cmd)
		{
			m_AuxTabs.ActivateSearchResultsTab();
			if (m_Finder != null && m_Finder.IsHandleCreated && !m_Finder.IsDisposed)
			{
				m_Finder.Activate();
				return;
			}
			m_Finder = new Finder(this.m_LibraryContainer.TheSystem, this);
			// Without this handler, m_Finder would keep pointing to a closed form and the next
			// Find would try to activate it.
			m_Finder.Closed += m_Finder_Closed;//! Important! Otherwise, when user closes this instance, FrameWnd doesn't know about it.
			m_Finder.SearchResults = new SearchResults();
			m_Finder.SearchResults.AddEvent += new SearchResultsEventHandler(m_AuxTabs.SearchResults.SeachFoundNewItem);
			m_Finder.Show(this);
		}
		private void m_Finder_Closed(object sender, EventArgs e)
		{
			m_Finder.Closed -= m_Finder_Closed;
			m_Finder = null;
		}
		/// <summary>
		/// Closes any open finder with the frame; exceptions from closing it are ignored.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			try
			{
				if (m_Finder != null)
				{
					m_Finder.Close();
				}
			}
			catch { }
		}

		/// <summary>
		/// Each validation writes to a new log, beginning with a comment entry located at the
		/// window text. Only GEException is caught. Corrupt-file and cancelled-authorization errors
		/// are logged as information, and the error-limit error as a warning. Any other GEException
		/// is also shown in a message box before being logged.
		/// </summary>
		protected void OnLibraryValidate(UICommand cmd)
		{
			m_AuxTabs.ActivateLogTab(true);

			IErrorContext errorLog = new QuataTro.Util.ErrorContext();
			ErrorContext = errorLog;

			errorLog.ReportError(new Locator(Text), ErrorType.Comment, ControllerUIResources.StartingValidate);

			try
			{
				using (new WaitCursor(this))
				{
					LibraryContainer.Validate(ref errorLog);
				}
			}
			catch (GEException ex)
			{
				if (ex.ExceptionBaseText == ExceptionResources.CorruptConfigFile ||
					ex.ExceptionBaseText == ExceptionResources.ProtectionAuthorizeCancelled)
				{
					errorLog.ReportError(LibraryContainer.Location, ErrorType.Information, ex.Message);
				}
				else if (ex.ExceptionBaseText == ExceptionResources.ErrorLimitExceeded)
				{
					errorLog.ReportError(LibraryContainer.Location, ErrorType.Warning, ex.Message);
				}
				else
				{
					ExceptionMessageBox.Show(this, ex, Application.ProductName);
					errorLog.ReportError(LibraryContainer.Location, ErrorType.Information, ex.Message);
				}

			}

			// Tells every view that the error log changed, whether or not validation threw.
			ComponentDoc.UpdateAllViews(LibraryContainer, null, UpdateFlag.ErrorLogUpdate);
		}

		protected void OnHelpAbout(UICommand cmd)
		{
			AboutDialog dlg = new AboutDialog(Application.ProductName, false, true);
			dlg.ShowDialog(this);
		}

		/// <summary>
		/// CheckOKToSaveVersion can veto the save. Each save gets a fresh ErrorContext, and the
		/// views then get a FrameWindowTextUpdate. Only fatal exceptions propagate; all others are
		/// shown and swallowed.
		/// </summary>
		protected virtual void OnFileSave(UICommand cmd)
		{
			try
			{
				if (!CheckOKToSaveVersion())
					return;

				using (new WaitForm(this, GlobalResources.Saving))
				{
					ErrorContext = new QuataTro.Util.ErrorContext();
					ComponentDoc.Save();
					Document.UpdateAllViews(this, ComponentDoc.Library,
						UpdateFlag.FrameWindowTextUpdate);
				}
			}
			catch (Exception ex)
			{
				ExceptionMessageBox.Show(this, ex);
				if (ex is GEFatalException)
					throw;
			}
		}

		protected virtual void OnUpdateFileSave(UICommand cmd)
		{
			// Save is enabled only when the document is dirty and the container exists and is not
			// read-only.
			cmd.Enabled = ComponentDoc.CTS.IsDirty() && LibraryContainer != null && !LibraryContainer.ReadOnly;
		}


		private void toolBar1_ButtonDropDown(object sender, ToolBarButtonClickEventArgs e)
		{
			if (e.Button == m_UndoButton)
			{
				ShowUndoRedoList(false);
				return;
			}
			if (e.Button == m_RedoButton)
			{
				ShowUndoRedoList(true);
				return;
			}
		}

		/// <summary>
		/// Only one drop-down list exists at a time; the previous one is disposed first. The new
		/// list sits just below the toolbar, aligned with the left edge of the button pressed.
		/// </summary>
		private void ShowUndoRedoList(bool redoList)
		{
			if (m_UndoRedoDropDownList != null)
				m_UndoRedoDropDownList.Dispose();

			m_UndoRedoDropDownList = new UndoRedoList(this, ComponentDoc.CTS, redoList, Document);
			m_UndoRedoDropDownList.Parent = this;
			m_UndoRedoDropDownList.Top = toolBar1.Bottom;
			if (redoList)
			{
				m_UndoRedoDropDownList.Left = m_RedoButton.Rectangle.Left;
			}
			else
			{
				m_UndoRedoDropDownList.Left = m_UndoButton.Rectangle.Left;
			}
			m_UndoRedoDropDownList.Show();
			m_UndoRedoDropDownList.BringToFront();
			m_UndoRedoDropDownList.Focus();
		}

		public override ILocatable CurrentLocation
		{
			get
			{
				// The cast assumes the software control implements IVectorableUI; otherwise
				// vectorable is null.
				IVectorableUI vectorable = SoftwareControl as IVectorableUI;
				return vectorable.CurrentLocation;
			}
		}

		/// <summary>
		/// Rebuilds the global variable map and refreshes the grid, but only while the grid window
		/// is open. This happens for ObjectModified with an IControllerVariable hint, for
		/// undo/redo, for add/delete/replace, or when both hint and flags are null. The branches
		/// are exclusive and checked in order, so ObjectModified with any other hint does nothing
		/// even if undo or add flags are also set.
		/// </summary>
		public void OnUpdateGlobalVarRename(object sender, object hint, Enum flags)
		{
			if (flags != null && flags is UpdateFlag)
			{
				UpdateFlag updateFlags = (UpdateFlag)flags;
				if ((updateFlags & UpdateFlag.ObjectModified) != 0)
				{
					IControllerVariable controlVar = hint as IControllerVariable;
					if (controlVar != null && m_VariableGridWindow != null)
					{
						BuildGlobalVarsHash();
						m_VariableGridWindow.VarDataGrid.Refresh();
					}
				}
				else if ((updateFlags & UpdateFlag.UndoExecuted) != 0 || (updateFlags & UpdateFlag.RedoExecuted) != 0)
				{
					if (m_VariableGridWindow != null)
					{
						BuildGlobalVarsHash();
						m_VariableGridWindow.VarDataGrid.Refresh();
					}
				}
				else if (((updateFlags & UpdateFlag.ObjectAdded) != 0 ||
					(updateFlags & UpdateFlag.ObjectDeleted) != 0 ||
					(updateFlags & UpdateFlag.ObjectReplaced) != 0) && m_VariableGridWindow != null)
				{
					BuildGlobalVarsHash();
					m_VariableGridWindow.VarDataGrid.Refresh();
				}
			}
			else if (hint == null && flags == null && m_VariableGridWindow != null)
			{
				BuildGlobalVarsHash();
				m_VariableGridWindow.VarDataGrid.Refresh();
			}
		}

		/// <summary>
		/// Read-only row object that gives a global variable a qualified name. It walks up from the
		/// variable's owning block to the nearest IUserBlockDef. If none is found, the library and
		/// block parts stay "UnKnown".
		/// </summary>
		internal class LibraryBlockGlobalVarName : IModifiable
		{
			private IControllerVariable m_Var;
			private string m_UserBlockName = "UnKnown";
			private string m_LibName = "UnKnown";
			internal LibraryBlockGlobalVarName(IControllerVariable var)
			{
				m_Var = var;
				if (var != null)
				{
					IPinVariable pinVar = var.LocalVariable as IPinVariable;
					if (pinVar != null)
					{
						// go up the owner list until we find a UserBlockDef or the list's owner is null
						IBlock ownerBlock = pinVar.Block;
						if (ownerBlock != null)
						{
							// we have to do this to get owner's Name
							IUserBlockDef def = ownerBlock as IUserBlockDef;
							// Climbs through OwnerList.Parent until a user block definition is
							// found or the chain ends at a null list, parent or non-block parent.
							while (def == null && ownerBlock != null && ownerBlock.OwnerList != null && ownerBlock.OwnerList.Parent != null)
							{
								ownerBlock = ownerBlock.OwnerList.Parent as IBlock;
								def = ownerBlock as IUserBlockDef;
							}
							if (def != null)
							{
								m_UserBlockName = def.Name;
								m_LibName = def.ParentName;
							}
						}
					}
				}
			}

			public string Name
			{
				get
				{
					if (m_Var == null)
					{
						// Example: library "L", block "B" and variable "v" give "L:B:v". A null
						// variable gives a trailing colon, and because the constructor skips the
						// lookup in that case, the result is "UnKnown:UnKnown:".
						return m_LibName + ':' + m_UserBlockName + ':';
					}
					return m_LibName + ':' + m_UserBlockName + ':' + m_Var.Name;
				}
			}

			/// <summary>
			/// Reports "Name" as not modifiable whatever propName is asked for, which keeps this
			/// column read-only.
			/// </summary>
			public PropertyModifiableInfo GetPropertyModifiableInfo(string propName, bool authorizeModify)
			{
				PropertyModifiableInfo info = new PropertyModifiableInfo("Name", Modifiable.NotModifiable);
				return info;
			}
		}

		/// <summary>
		/// Collects the global list of every user block in every user library. Hashtable.Add throws
		/// ArgumentException on a duplicate key, so qualified names must be unique.
		/// </summary>
		private System.Collections.ICollection BuildGlobalVarsHash()
		{
			m_GlobalVars.Clear();

			foreach (IBlockLibrary library in this.LibraryContainer.Libraries)
			{
				IUserBlockLibrary userLib = library as IUserBlockLibrary;
				if (userLib != null)
				{
					foreach (QuataTro.Automation.IUserBlockDef userBlock in userLib.UserBlocks)
					{
						foreach (IControllerVariable controlVar in userBlock.SymbolList.GlobalList)
						{
							LibraryBlockGlobalVarName varName = new LibraryBlockGlobalVarName(controlVar);
							m_GlobalVars.Add(varName.Name, controlVar);
						}
					}
				}
			}
			return m_GlobalVars;
		}

		/// <summary>
		/// Loads all demand-loaded objects first, so the global lists are complete; an
		/// ApplicationException aborts. The grid window and its custom columns are created only
		/// once. Show or Activate runs after the wait cursor is disposed.
		/// </summary>
		protected void OnViewGlobalVars(UICommand cmd)
		{
			bool newWindow = false;
			bool loaded = false;

			using (WaitCursor waitCursor = new WaitCursor(this))
			{

				try
				{
					((ISystemComponent)this.LibraryContainer).LoadAllDemandLoadObjects(ref loaded);
				}
				catch (System.ApplicationException ex)
				{
					ExceptionMessageBox.Show(this, ex);
					return;
				}

				if (this.m_VariableGridWindow == null)
				{
					newWindow = true;
					m_VariableGridWindow = new VariableGridWindow(this.ComponentDoc, this, LibraryComponentUIResources.ResourceManager);
					m_VariableGridWindow.ViewUpdate += new VariableGridWindow.ViewUpdateEventHandler(this.OnUpdateGlobalVarRename);

					m_VariableGridWindow.Closed += new EventHandler(this.m_VariableGridWindow_Closed);

					this.m_VariableGridWindow.Text = String.Format(LibraryComponentUIResources.ViewGlobalVarWindowCaption, this.LibraryContainer.Name);

					// The standard Name column is replaced by two read-only Name columns. Both are
					// inserted at index 0, so the library/user block column added second ends up
					// left of the local variable column.
					this.m_VariableGridWindow.VarDataGrid.RemoveColumn("Name");

					// Add Library Custom control's variable display data.
					// Add the name of the variable as defined in Library's UserBlock
					// We are using the block name to demostrate a generic feature mechanism which can display multiple data on a VariableGrid column

					VariableDataGridColumnDescriptor variableGridColDesc;

					variableGridColDesc = new VariableDataGridColumnDescriptor("Name");
					variableGridColDesc.ColumnName = LibraryComponentUIResources.GlobalVarsLocalVarDisplayName;
					variableGridColDesc.ColumnHeaderText = LibraryComponentUIResources.GlobalVarsLocalVarDisplayName;
					variableGridColDesc.ColumnToolTipHelpText = LibraryComponentUIResources.GlobalVarsLocalVarDescription;
					variableGridColDesc.ReadOnly = true; // 1.0.2222 not meant to be modified by the user
					variableGridColDesc.ParentObjectType = typeof(IControllerVariable);
					this.m_VariableGridWindow.VarDataGrid.InsertColumn(variableGridColDesc, 0);

					variableGridColDesc = new VariableDataGridColumnDescriptor("Name");
					variableGridColDesc.ColumnName = "Name";
					variableGridColDesc.ColumnHeaderText = LibraryComponentUIResources.GlobalVarsLibUserBlockDisplayName;
					variableGridColDesc.ColumnToolTipHelpText = LibraryComponentUIResources.GlobalVarsLibUserBlockDescription;
					// 1.0.2242 if name prop-name combination is something new, we may get null here - should returned "IModifiable" object!!!
					variableGridColDesc.ParentObjectType = typeof(LibraryBlockGlobalVarName);
					variableGridColDesc.ReadOnly = true; // 1.0.2222 not meant to be modified by the user
					// The grid calls this to get a LibraryBlockGlobalVarName for each variable
					// row, so the "Name" property read for this column is the qualified name.
					variableGridColDesc.GetParentObjectCallback = OnGlobalVarGetUserBlockForVar;
					this.m_VariableGridWindow.VarDataGrid.InsertColumn(variableGridColDesc, 0);

					// And we only care to view/edit variables with a host block attached to it
					this.m_VariableGridWindow.VarDataGrid.IsVisibleCallback = new VariableDataGrid.IsVisibleObjectHandler(this.OnIsVisibleInGlobalVarView);

					// we want to allow (force) to show the prefix (like ModuleName:), even though the actual propposed prefix
					// overlaps with EnhancedSensor's overlay text (which is added in the array index column in VariableDataGrid).
					this.m_VariableGridWindow.VarDataGrid.ColumnSetAccess("GlobalNamePrefix", true);
				}
				BuildGlobalVarsHash();
				this.m_VariableGridWindow.VarDataGrid.Items = m_GlobalVars;
			} // end using (WaitCursor waitCursor = new WaitCursor(this))

			if (newWindow)
			{
				this.m_VariableGridWindow.Show();
			}
			else
			{
				this.m_VariableGridWindow.Activate();
			}
		}


		// 1.0.2222
		private object OnGlobalVarGetUserBlockForVar(object obj, string propertyName)
		{
			// A new wrapper is built on every call, so it always reflects the block's current
			// names.
			LibraryBlockGlobalVarName varName = new LibraryBlockGlobalVarName(obj as IControllerVariable);
			return varName;
		}
		/// <summary>
		/// Setting the field to null lets OnViewGlobalVars build a fresh window next time and stops
		/// refreshes from OnUpdateGlobalVarRename.
		/// </summary>
		private void m_VariableGridWindow_Closed(object sender, EventArgs e)
		{
			if (m_VariableGridWindow != null)
			{
				m_VariableGridWindow.Dispose();
				m_VariableGridWindow = null;
			}
		}
		/// <summary>
		/// Rows are shown only for global variables whose local variable is a pin or program
		/// variable; every other object is hidden.
		/// </summary>
		private bool OnIsVisibleInGlobalVarView(object rowObj)
		{
			IControllerVariable controlVar = rowObj as IControllerVariable;
			if (controlVar != null)
			{
				// only the IPinVariable/IProgramVariable objects have user block example variable names defined as rows in the block tab - 1.0.1352
				if (controlVar.LocalVariable is IPinVariable ||
					controlVar.LocalVariable is IProgramVariable)
				{
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Lets the global-variables grid follow every document update after the base class handles
		/// it.
		/// </summary>
		public override void OnUpdate(object sender, object hint, Enum flags)
		{
			base.OnUpdate(sender, hint, flags);
			OnUpdateGlobalVarRename(sender, hint, flags);
		}

		#region IHistoryLog Members

		public void AddHistoryLocation(IVectorableUI locator)
		{
			this.m_AuxTabs.AddHistoryLocation(locator);
		}

		public void AddHistoryLocation(IVectorableUI locator, bool bPrepend)
		{
			this.m_AuxTabs.AddHistoryLocation(locator, bPrepend);
		}

		public int HistoryPosition
		{
			get
			{
				return this.m_AuxTabs.HistoryPosition;
			}
			set
			{
				this.m_AuxTabs.HistoryPosition = value;
			}
		}

		public int HistoryCount
		{
			get
			{
				return this.m_AuxTabs.HistoryCount;
			}
		}

		public List<IHistoryItem> HistoryItems
		{
			get
			{
				return m_AuxTabs.HistoryItems;
			}
		}

		public bool HistoryGotoInProgress
		{
			get
			{
				return this.m_AuxTabs.HistoryGotoInProgress;
			}
		}

		#endregion

		#region IInfoWindow Members

		public string Info { set { m_AuxTabs.Info = value; } }
		public string Url { set { m_AuxTabs.Url = value; } }
		public void NavigateToUrl(string url, string alternateText)
		{
			m_AuxTabs.NavigateToUrl(url, alternateText);
		}

		#endregion IInfoWindow Members

		#region ISearchWindow Members

		public void ActivateSearchTab()
		{
			m_AuxTabs.ActivateSearchResultsTab();
		}

		public void SeachFoundNewItem(object sender, SearchResultsEventArgs srea)
		{
			m_AuxTabs.SearchResults.SeachFoundNewItem(sender, srea);
		}

		public override void ActivateLogTab(bool clear)
		{
			m_AuxTabs.ActivateLogTab(clear);
		}

		#endregion

		#region Overrides
		/// <summary>
		/// The BlockNotFound handler is attached only for the duration of base.OnLoad; finally
		/// detaches it even if loading throws.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			LibraryContainer.BlockNotFound += OnBlockNotFound;
			try
			{
				base.OnLoad(e);
			}
			finally
			{
				LibraryContainer.BlockNotFound -= OnBlockNotFound;
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Offers the external library browser only when the container has optional libraries. The
		/// document is marked modified only if the dialog returned at least one undo record.
		/// </summary>
		private void OnBlockNotFound(object sender, BlockNotFoundEventArgs e)
		{
			if (LibraryContainer.OptionalLibraries != null)
			{
				String msg = String.Format(Controller.ControllerUIResources.BlockNotFoundQuestion, e.BlockType);

				IUndoRecordMultiple ur = ExternalLibraryBrowser.DoLibraryBrowserDialog(LibraryContainer, this, msg);
				if (ur != null && ur.UndoRecords.Count > 0)
				{
					// 1.0.2820 - bug fix, user canceled the dialog - no changes were made
					ComponentDoc.CTS.SetModified(ur);
				}
			}
		}

		/// <summary>
		/// ChosenVersion is set to an empty string first, and it stays empty if the user cancels or
		/// selects nothing. A single candidate version gets an OK/Cancel box. More than one (or
		/// none) gets a list where the referenced version is labelled, and the first selected
		/// item's Tag becomes the choice.
		/// </summary>
		private void OnExternalLibraryUpgradeChoice(object sender, ExternalLibraryUpgradeChoiceEventArgs e)
		{
			using (WaitForm frm = new WaitForm(WaitForm.Command.Suspend))
			{
				e.ChosenVersion = "";

				String title = String.Format(
					Controller.ControllerUIResources.ExternalLibraryUpgradeChoiceTitle,
					e.LibraryName);

				if (e.Versions.Count == 1)
				{
					// 1.0.2605
					String msg = String.Format(
						Controller.ControllerUIResources.ExternalLibraryUpgradeMessage,
						e.LibraryName, e.Versions[0]);

					DialogResult dr = MessageBox.Show(null, msg, title,
						MessageBoxButtons.OKCancel);

					if (dr == DialogResult.OK)
					{
						e.ChosenVersion = e.Versions[0];
					}
				}
				else
				{
					PickSomethingDialog dlg =
						new PickSomethingDialog(title,
							PickSomethingDialog.ViewModes.DetailView,
							PickSomethingDialog.CheckBoxModes.NoCheckBoxes, false);

					bool found = false;
					foreach (String v in e.Versions)
					{
						System.Windows.Forms.ListViewItem item;
						if (v == e.CurrentVersion)
						{
							found = true;
							item = new System.Windows.Forms.ListViewItem(v + " (" +
								Controller.ControllerUIResources.CurrentlyReferencedVersion + ")");
						}
						else
						{
							item = new System.Windows.Forms.ListViewItem(v);
						}
						item.Tag = v;
						dlg.ListViewItems.Add(item);
					}

					// The message differs depending on whether the currently referenced version is
					// among the offered versions.
					if (found)
					{
						dlg.Message =
							String.Format(Controller.ControllerUIResources.ExternalLibraryUpgradeChoiceMessage2,
								e.CurrentVersion, e.LibraryName);
					}
					else
					{
						dlg.Message =
							String.Format(Controller.ControllerUIResources.ExternalLibraryUpgradeChoiceMessage,
							e.LibraryName);
					}

					if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						foreach (System.Windows.Forms.ListViewItem item in dlg.ListViewItems)
						{
							if (item.Selected)
							{
								e.ChosenVersion = (String)item.Tag;
								break;
							}
						}
					}
				}
			}
		}
		#endregion

	}
}

/*
 * Wraps a library container as a document so it can be saved: a failed save is reported in a
 * message box and returns false, and only a successful save clears the modified state and notifies
 * the views.
 */
using QuataTro.Automation;
using QuataTro.DocumentView;
using QuataTro.Util;

namespace QuataTro.UI.Library
{
	public class LibraryDoc : DocumentBase
	{
		private QuataTro.Automation.ILibraryContainer m_Library;

		public LibraryDoc()
		{
		}

		public QuataTro.Automation.ILibraryContainer Library
		{
			get
			{
				return m_Library;
			}
			set
			{
				m_Library = value;
			}
		}

		//---------------------------------------------------
		// Save
		//---------------------------------------------------
		public override bool Save()
		{
			try
			{
				Library.Save();
			}
			catch (QuataTro.Automation.GEException GeE)
			{
				ExceptionMessageBox.Show (GeE, System.Windows.Forms.Application.ProductName);
				return false;
			}
			// Skipped when the save throws, so a failed save leaves the document marked as
			// modified.
			CTS.ClearModified();
			UpdateAllViews ((QuataTro.DocumentView.IView) null, Library, UpdateFlag.ViewObjectModelChanged);
			return true;
		}
	}
}

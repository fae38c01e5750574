// Stand-in for the host program's bookmarks of an editor frame (QuataTro.UI.Sys.ComponentFrameWnd).
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.DocumentView;
using QuataTro.Util;

namespace QuataTro.UI.Sys
{
	public partial class ComponentFrameWnd
	{
		private List<Locator> m_Bookmarks = new List<Locator>();

		/// <summary>
		/// Sets a bookmark on the current location, or removes the one there.
		/// </summary>
		protected void OnToggleBookmark(UICommand cmd)
		{
			ILocatable current = CurrentLocation;
			if (current != null && !m_Bookmarks.Remove(current.Location))
				m_Bookmarks.Add(current.Location);
		}

		/// <summary>
		/// Goes to the bookmark after (step 1) or before (step -1) the current one, in the order they
		/// were set, round; from a place without one to the first or the last.
		/// </summary>
		private void GotoBookmark(int step)
		{
			ILocatable current = CurrentLocation;
			int index = current != null ? m_Bookmarks.IndexOf(current.Location) : -1;
			if (index < 0)
				index = step > 0 ? -1 : 0;
			NavigateTo(m_Bookmarks[(index + step + m_Bookmarks.Count) % m_Bookmarks.Count]);
		}

		protected void OnGotoNextBookmark(UICommand cmd) { GotoBookmark(1); }
		protected void OnUpdateGotoNextBookmark(UICommand cmd) { cmd.Enabled = m_Bookmarks.Count > 0; }
		protected void OnGotoPreviousBookmark(UICommand cmd) { GotoBookmark(-1); }
		protected void OnUpdateGotoPreviousBookmark(UICommand cmd) { cmd.Enabled = m_Bookmarks.Count > 0; }

		/// <summary>
		/// Lists the bookmarks and goes to the one picked.
		/// </summary>
		protected void OnViewBookmarks(UICommand cmd)
		{
			Locator picked = (Locator)PickSomethingDialog.Pick(this, "Bookmarks", "Pick the bookmark to go to.", m_Bookmarks);
			if (picked != null)
				NavigateTo(picked);
		}
	}
}

// Stand-in for the host program's bookmarks of an editor frame (QuataTro.UI.Sys.ComponentFrameWnd).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.DocumentView;
using QuataTro.InternalInterfaces;
using QuataTro.Util;

namespace QuataTro.UI.Sys
{
	public partial class ComponentFrameWnd
	{
		protected void OnToggleBookmark(UICommand cmd) {}
		protected void OnGotoNextBookmark(UICommand cmd) {}
		protected void OnUpdateGotoNextBookmark(UICommand cmd) { cmd.Enabled = false; }
		protected void OnGotoPreviousBookmark(UICommand cmd) {}
		protected void OnUpdateGotoPreviousBookmark(UICommand cmd) { cmd.Enabled = false; }
		protected void OnViewBookmarks(UICommand cmd) {}
	}
}

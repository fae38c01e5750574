// Stand-in for the host program's watch on a library container's file while it is open.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using QuataTro.Automation;
using QuataTro.Util;

namespace QuataTro.Host
{
	public partial class LibraryContainer
	{
		/// <summary>
		/// Starts watching Library.xml for changes made by other programs.
		/// </summary>
		internal void WatchFile()
		{
		}

		internal void StopWatching()
		{
		}
	}
}

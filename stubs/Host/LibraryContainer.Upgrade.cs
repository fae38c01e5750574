// Stand-in for the host program's upgrade of a library container to another installed product version.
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
		public void Upgrade(string version, IErrorContext errorContext)
		{
		}

		/// <summary>
		/// Checks, when the container is opened, that its product version is installed.
		/// </summary>
		internal void CheckVersionOnOpen(IErrorContext errorContext)
		{
		}
	}
}

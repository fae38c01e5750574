// Stand-in for the host program's search and validation of a library container's model.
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
		public bool Search(string text, HowToSearch howTo, SearchOptions options, SearchResults results)
		{
			return false;
		}

		public void Validate(ref IErrorContext errorContext)
		{
		}
	}
}

// Stand-in for the host program's Finder window (QuataTro.UI.Sys.Finder).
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
	/// <summary>
	/// Searches the open components of the system for a name; the hits go to SearchResults.
	/// </summary>
	public class Finder : Form
	{
		private ISystem m_System;
		private ISearchWindow m_Owner;
		private SearchResults m_Results;

		public Finder(ISystem system, ISearchWindow owner)
		{
			m_System = system;
			m_Owner = owner;
			Text = "Find";
		}

		public SearchResults SearchResults
		{
			get { return m_Results; }
			set { m_Results = value; }
		}
	}
}

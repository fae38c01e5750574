// Stand-in for the host program's Finder window (QuataTro.UI.Sys.Finder).
using System;
using System.Drawing;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.Host;
using QuataTro.InternalInterfaces;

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
		private TextBox m_Text = new TextBox();
		private Label m_Status = new Label();

		public Finder(ISystem system, ISearchWindow owner)
		{
			m_System = system;
			m_Owner = owner;
			Text = "Find";
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ClientSize = new Size(330, 64);
			m_Text.Name = "m_Text";
			m_Text.SetBounds(8, 10, 230, 20);
			Button find = new Button();
			find.Text = "Find";
			find.SetBounds(246, 8, 75, 23);
			find.Click += delegate { Find(); };
			m_Status.SetBounds(8, 40, 310, 18);
			Controls.AddRange(new Control[] { m_Text, find, m_Status });
			AcceptButton = find;
		}

		public SearchResults SearchResults
		{
			get { return m_Results; }
			set { m_Results = value; }
		}

		/// <summary>
		/// Searches every open container for the name in the text box.
		/// </summary>
		public void Find()
		{
			m_Owner.ActivateSearchTab();
			int before = m_Results.Count;
			foreach (ISystemComponent component in ((HostSystem)m_System).OpenComponents)
				component.Search(m_Text.Text, HowToSearch.SearchFromRoot, SearchOptions.None, m_Results);
			m_Status.Text = (m_Results.Count - before) + " found";
		}
	}
}

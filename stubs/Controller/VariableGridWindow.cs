// Stand-in for the controller editor's global variable window (QuataTro.UI.Controller.VariableGridWindow).
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.DocumentView;

namespace QuataTro.UI.Controller
{
	/// <summary>
	/// A window with one variable grid of the document; document changes reach it as ViewUpdate.
	/// </summary>
	public class VariableGridWindow : Form, IView
	{
		public delegate void ViewUpdateEventHandler(object sender, object hint, Enum flags);

		private VariableDataGrid m_Grid;
		private DocumentBase m_Document;

		public event ViewUpdateEventHandler ViewUpdate;

		public VariableGridWindow(IDocument document, Form owner, ResourceManager resources)
		{
			m_Document = document as DocumentBase;
			m_Grid = new VariableDataGrid(typeof(IControllerVariable), document, null, "ControllerVariable");
			m_Grid.Resources = resources;
			m_Grid.Dock = DockStyle.Fill;
			m_Grid.Grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			Controls.Add(m_Grid);
			Owner = owner;
			ClientSize = new Size(900, 300);
			StartPosition = FormStartPosition.CenterParent;
			if (m_Document != null)
				m_Document.Views.Add(this);
		}

		public VariableDataGrid VarDataGrid
		{
			get { return m_Grid; }
		}

		IDocument IView.Document { set { } }

		void IView.Close()
		{
			Close();
		}

		public void OnUpdate(object sender, object hint, Enum flags)
		{
			if (ViewUpdate != null && !IsDisposed)
				ViewUpdate(sender, hint, flags);
		}

		protected override void OnClosed(EventArgs e)
		{
			if (m_Document != null)
				m_Document.Views.Remove(this);
			base.OnClosed(e);
		}
	}
}

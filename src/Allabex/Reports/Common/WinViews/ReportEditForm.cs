/*
 * Maximized form that shows each DataTable as a grid on its own tab; the controller adds sheets
 * and does the saving.
 */
using System.Data;
using System.Windows.Forms;

namespace Allabex.Reports.Common.WinViews
{
	public class ReportEditForm : Form
	{
		readonly TabControl m_sheets = new TabControl { Dock = DockStyle.Fill };

		public ReportEditForm()
		{
			WindowState = FormWindowState.Maximized;
			Controls.Add(m_sheets);
			// Commits a pending cell edit on the visible tab, so the value reaches the DataTable
			// before the controller saves on FormClosed. It expects a tab whose first control is a
			// grid.
			FormClosing += (sender, e) => ((DataGridView)m_sheets.SelectedTab.Controls[0]).EndEdit();
		}

		public bool ShowSaveReportsToServerPanel { get; set; }

		public bool AddReportsListOnStart { get; set; }

		public void AddSheet(DataTable sheet, bool readOnly)
		{
			var page = new TabPage(sheet.TableName);
			// Without a new-row line, grid rows match sheet rows one to one.
			page.Controls.Add(new DataGridView { Dock = DockStyle.Fill, DataSource = sheet, ReadOnly = readOnly, AllowUserToAddRows = false });
			m_sheets.TabPages.Add(page);
		}
	}
}

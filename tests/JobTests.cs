/*
 * UI-level tests for editing and saving a spreadsheet report, retrying a failed database login,
 * and copying update files named in a settings file. They need a report.xls in the working
 * directory and a reachable PostgreSQL server accepting the reportview login. They also write into
 * the application's base directory.
 */
using System.Data;
using System.IO;
using System.Windows.Forms;
using Allabex.ApplicationUpdate;
using Allabex.Core.ApplicationContextState;
using Allabex.Core.Configuration;
using Allabex.Core.DomainControllers;
using Allabex.Core.Utils;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.WinViews;
using Allabex.Reports.Common.View;
using Allabex.Reports.Common.WinViews;
using Allabex.Reports.Utils.Controllers;
using NPOI.SS.UserModel;
using Xunit;

namespace ReportView.Tests
{
	public class JobTests
	{
		[Fact]
		public void CorrectionIsSavedAsNumberWhenReportCloses()
		{
			// Works on a copy so the fixture stays unchanged across runs.
			File.Copy("report.xls", "edited.xls", true);
			var form = new ReportEditForm();
			var controller = new ReportEditController(true, new WaitForm(), form);
			bool closed = false;
			controller.EReportEditClosedEvent += () => closed = true;
			Assert.True(controller.Start(null, null, "edited.xls"));
			// Walks TabControl, first tab page, then its grid, following ReportEditForm's layout.
			var table = (DataTable)((DataGridView)form.Controls[0].Controls[0].Controls[0]).DataSource;
			Assert.Equal("150", table.Rows[3][1]);
			// Fires ColumnChanged, which stores numeric 200 in sheet row 1, cell 1.
			table.Rows[1][1] = "200";
			// Closing raises FormClosed, which saves the file and raises the event.
			form.Close();
			Assert.True(closed);
			Assert.Equal(200, WorkbookFactory.Create("edited.xls").GetSheetAt(0).GetRow(1).GetCell(1).NumericCellValue);
		}

		[Fact]
		public void LoginAsksAgainAfterWrongPassword()
		{
			SystemSettings.Initialize("", false);
			var view = new MasterLoginView();
			view.VisibleChanged += (sender, e) =>
			{
				if (view.Visible)
					view.BeginInvoke((MethodInvoker)(() =>
					{
						view.Controls[1].Text = "reportview";
						// The title is empty on the first showing, so the wrong password goes
						// first; after the error fills the title, the right one follows.
						view.Controls[3].Text = view.Text == "" ? "wrong" : "reportview";
						view.AcceptButton.PerformClick();
					}));
			};
			using (var presenter = new MasterLoginPresenter(view))
			{
				presenter.Open(new SystemSettingsViewState(SystemSettings.PlatformConfigSection));
				// Success doesn't overwrite the title, so the first error's text remains. The
				// static flag must be false when the test starts.
				Assert.Contains("28P01", view.Text);
			}
			Assert.True(ApplicationState.IsAuthenticated);
		}

		[Fact]
		public void UpdateCopiesFolderNamedInSettings()
		{
			// Appending "d" to a fresh temp file name gives an unused folder name.
			string folder = Directory.CreateDirectory(Path.GetTempFileName() + "d").FullName;
			string file = Path.GetRandomFileName();
			File.WriteAllText(Path.Combine(folder, file), "");
			// Writes UpdatePath as the only key, so only that property changes.
			File.WriteAllText("update.ini", "UpdatePath=" + folder);
			var update = new AppUpdate();
			update.ReadParams("update.ini");
			update.Update();
			Assert.True(File.Exists(Path.Combine(PathHelper.ApplicationPath, file)));
		}
	}
}

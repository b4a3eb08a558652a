/*
 * Loads a spreadsheet through NPOI and shows each sheet as a text table in ReportEditForm. In edit
 * mode, it writes changed cells back into the workbook and saves it over the same file on close.
 * Start loads behind a wait form, wires a handler that maps table positions to sheet cells, shows
 * the form non-modally, and signals subscribers when it closes.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Allabex.Reports.Common.View;
using Allabex.Reports.Common.WinViews;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Allabex.Reports.Utils.Controllers
{
	public class ReportEditController
	{
		public delegate void ReportEditClosedEventHandler();

		public event ReportEditClosedEventHandler EReportEditClosedEvent;

		readonly bool m_isEditMode;
		readonly WaitForm m_waitForm;
		readonly ReportEditForm m_form;

		public ReportEditController(bool isEditMode, WaitForm waitForm, ReportEditForm form)
		{
			m_isEditMode = isEditMode;
			m_waitForm = waitForm;
			m_form = form;
		}

		public bool Start(string connectionString, string[] reports, string fileName)
		{
			IWorkbook workbook;
			m_waitForm.Show();
			try
			{
				using (var stream = File.OpenRead(fileName))
					workbook = WorkbookFactory.Create(stream);
			}
			catch (Exception e)
			{
				m_waitForm.Close();
				MessageBox.Show(e.Message, "Ошибка");
				// Any load failure closes the wait form, shows the message and returns false
				// before a form appears.
				return false;
			}
			m_waitForm.Close();
			var evaluator = workbook.GetCreationHelper().CreateFormulaEvaluator();
			var formatter = new DataFormatter();
			for (int i = 0; i < workbook.NumberOfSheets; i++)
			{
				ISheet sheet = workbook.GetSheetAt(i);
				var table = new DataTable(sheet.SheetName);
				for (int r = 0; r <= sheet.LastRowNum; r++)
				{
					// Missing sheet rows still get a table row, so table row index equals sheet
					// row index, which the write-back needs.
					DataRow dataRow = table.Rows.Add();
					IRow row = sheet.GetRow(r);
					if (row != null)
						foreach (ICell cell in row)
						{
							// Columns grow to the widest cell seen: a first cell at index 2 adds
							// three columns, and rows lacking a cell keep DBNull.
							while (table.Columns.Count <= cell.ColumnIndex)
								table.Columns.Add();
							// Stores the displayed text, with formulas evaluated.
							dataRow[cell.ColumnIndex] = formatter.FormatCellValue(cell, evaluator);
						}
				}
				// Attached after filling, so loading writes nothing back; each closure captures
				// its own sheet.
				table.ColumnChanged += (sender, e) =>
				{
					// CellUtil creates the row and cell when absent.
					ICell cell = CellUtil.GetCell(CellUtil.GetRow(table.Rows.IndexOf(e.Row), sheet), e.Column.Ordinal);
					string text = e.ProposedValue as string;
					// Parsing uses the current culture: "200" becomes numeric 200, while other
					// text is stored as a string.
					if (double.TryParse(text, out double number))
						cell.SetCellValue(number);
					else
						cell.SetCellValue(text);
				};
				m_form.AddSheet(table, !m_isEditMode);
			}
			m_form.Text = fileName;
			m_form.FormClosed += (sender, e) =>
			{
				// The read stream is already closed, so the whole workbook can overwrite the
				// source; the event fires in both modes.
				if (m_isEditMode)
					using (var stream = File.Create(fileName))
						workbook.Write(stream);
				EReportEditClosedEvent?.Invoke();
			};
			m_form.Show();
			return true;
		}
	}
}

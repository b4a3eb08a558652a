/*
 * A plain form titled with a wait message, shown while a workbook loads.
 */
using System.Windows.Forms;

namespace Allabex.Reports.Common.View
{
	public class WaitForm : Form
	{
		public WaitForm() => Text = "Подождите...";
	}
}

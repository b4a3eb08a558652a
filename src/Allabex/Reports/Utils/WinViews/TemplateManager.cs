/*
 * A form type with no members of its own.
 */
using System.Windows.Forms;

namespace Allabex.Reports.Utils.WinViews
{
	public class TemplateManager : Form
	{
	}
}

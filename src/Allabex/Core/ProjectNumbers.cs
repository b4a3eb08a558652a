/*
 * Lists project identifiers; a member's name becomes the instance lock file name.
 */
namespace Allabex.Core
{
	public enum ProjectNumbers
	{
		ReportView
	}
}

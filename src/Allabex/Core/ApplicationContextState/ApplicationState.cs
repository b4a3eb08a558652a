/*
 * Holds process-wide login state, set by the login presenter once a connection succeeds.
 */
namespace Allabex.Core.ApplicationContextState
{
	public static class ApplicationState
	{
		public static bool IsAuthenticated { get; set; }
	}
}

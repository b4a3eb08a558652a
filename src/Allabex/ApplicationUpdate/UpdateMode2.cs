/*
 * Lists update modes; only Full is defined, used by AppUpdate.Mode.
 */
namespace Allabex.ApplicationUpdate
{
	public enum UpdateMode2
	{
		Full
	}
}

/*
 * Holds the default name of the update settings file.
 */
namespace Allabex.ApplicationUpdate
{
	public static class AppUpdateConstants
	{
		public const string DefaultUpdateSettingsFileName = "AppUpdate.ini";
	}
}

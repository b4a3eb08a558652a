/*
 * Looks up a configured connection string by name, using "platform" when the name is null or
 * empty, and stores it statically for WinApplication and others. A missing entry falls back to a
 * localhost default unless required, which leaves it null.
 */
using System.Configuration;

namespace Allabex.Core.Configuration
{
	public static class SystemSettings
	{
		public static ConnectionStringSettings PlatformConfigSection { get; private set; }

		public static void Initialize(string name, bool required)
		{
			PlatformConfigSection = ConfigurationManager.ConnectionStrings[string.IsNullOrEmpty(name) ? "platform" : name];
			if (PlatformConfigSection == null && !required)
				PlatformConfigSection = new ConnectionStringSettings("platform", "Host=localhost;Database=postgres");
		}
	}
}

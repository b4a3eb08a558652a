/*
 * Copies the connection string out of configuration settings for the login presenter; settings
 * must be non-null.
 */
using System.Configuration;

namespace Allabex.Core.Views.ViewStates
{
	public class SystemSettingsViewState
	{
		public SystemSettingsViewState(ConnectionStringSettings settings) => ConnectionString = settings.ConnectionString;

		public string ConnectionString { get; }
	}
}

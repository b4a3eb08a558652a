/*
 * Gives the application's base directory, where update files are copied.
 */
using System;

namespace Allabex.Core.Utils
{
	public static class PathHelper
	{
		public static string ApplicationPath => AppDomain.CurrentDomain.BaseDirectory;
	}
}

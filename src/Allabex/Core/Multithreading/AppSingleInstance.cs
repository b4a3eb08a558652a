/*
 * Allows one running instance per name by locking the first byte of a temp-folder file until Stop.
 */
using System.IO;

namespace Allabex.Core.Multithreading
{
	public static class AppSingleInstance
	{
		/// <summary>
		/// Static, so the lock lasts until Stop disposes it; Stop needs a prior Start.
		/// </summary>
		static FileStream m_lock;

		public static bool Start(string name)
		{
			try
			{
				m_lock = new FileStream(Path.Combine(Path.GetTempPath(), name), FileMode.OpenOrCreate);
				// If another process holds the file, opening or locking throws IOException and
				// Start returns false.
				m_lock.Lock(0, 1);
				return true;
			}
			catch (IOException)
			{
				return false;
			}
		}

		public static void Stop() => m_lock.Dispose();
	}
}

/*
 * Reads key=value lines from a settings file into this object's own public properties, then copies
 * the files found in UpdatePath into the application's base directory. ReadParams must run first,
 * because Update only sees the path that it sets.
 */
using System.ComponentModel;
using System.IO;
using System.ServiceModel;
using Allabex.Core.Utils;

namespace Allabex.ApplicationUpdate
{
	public class AppUpdate
	{
		public string ArchiveCommandArgs { get; set; }
		public bool AutoCloseProgressForm { get; set; }
		public bool Enabled { get; set; }
		public TransferMode FileDownloadMode { get; set; }
		public bool LoggingOn { get; set; }
		public UpdateMode2 Mode { get; set; }
		public bool ShowTrayIcon { get; set; }
		public string TempDir { get; set; }
		public bool UseOutsideAccount { get; set; }
		public bool ZipDownload { get; set; }
		public string UpdatePath { get; set; }

		public void ReadParams(string fileName)
		{
			if (!File.Exists(fileName))
				return;
			foreach (string line in File.ReadAllLines(fileName))
			{
				// Splitting at the first '=' keeps any later '=' in the value, so
				// "UpdatePath=C:\a=b" gives "C:\a=b". A line with no '=' has one part and is
				// skipped.
				string[] pair = line.Split(new[] { '=' }, 2);
				// Keys match property names ignoring case, and unknown keys are skipped. The
				// property's converter parses the text, so a value it throws on stops the loop
				// with earlier lines already applied.
				PropertyDescriptor property = TypeDescriptor.GetProperties(this).Find(pair[0].Trim(), true);
				if (property != null && pair.Length == 2)
					property.SetValue(this, property.Converter.ConvertFromInvariantString(pair[1].Trim()));
			}
		}

		public void Update()
		{
			// Only top-level files are copied, and they overwrite existing ones; a missing or null
			// UpdatePath copies nothing.
			if (Directory.Exists(UpdatePath))
				foreach (string file in Directory.GetFiles(UpdatePath))
					File.Copy(file, Path.Combine(PathHelper.ApplicationPath, Path.GetFileName(file)), true);
		}
	}
}

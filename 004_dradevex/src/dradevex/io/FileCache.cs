using System;
using System.Collections.Generic;
using System.IO;

namespace dradevex.io
{
	/// <summary>
	/// Local copies of map folders (e.g. on a CD) in the profile's folder "cache": a file is copied
	/// again when its size differs from the copy or its time by 2 s or more (file systems keep times
	/// with different precision).
	/// </summary>
	public static class FileCache
	{
		private static string getCacheDir(string folder)
		{
			string name = Path.GetFullPath(folder).TrimEnd('/', '\\').Replace(':', '_').Replace('\\', '_').Replace('/', '_');
			return Path.Combine(Path.Combine(Properties.inst().getAppDirectory(), "cache"), name);
		}

		/// <summary>The files of the folder (and its subfolders) without an up-to-date copy, each with its copy.</summary>
		private static List<KeyValuePair<FileInfo, FileInfo>> getOutdated(string folder)
		{
			string cache = getCacheDir(folder);
			List<KeyValuePair<FileInfo, FileInfo>> ret = new List<KeyValuePair<FileInfo, FileInfo>>();
			foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
			{
				FileInfo src = new FileInfo(file);
				FileInfo dst = new FileInfo(Path.Combine(cache, file.Substring(folder.Length).TrimStart('/', '\\')));
				if (!dst.Exists || dst.Length != src.Length || Math.Abs((dst.LastWriteTimeUtc - src.LastWriteTimeUtc).TotalSeconds) >= 2)
					ret.Add(new KeyValuePair<FileInfo, FileInfo>(src, dst));
			}
			return ret;
		}

		public static bool isCopyingRequired(string folder)
		{
			return getOutdated(folder).Count > 0;
		}

		/// <summary>Brings the folder's copy up to date and returns the copy's folder.</summary>
		public static string getFolderCached(string folder)
		{
			foreach (KeyValuePair<FileInfo, FileInfo> p in getOutdated(folder))
			{
				Directory.CreateDirectory(p.Value.DirectoryName);
				p.Key.CopyTo(p.Value.FullName, true);
				File.SetLastWriteTimeUtc(p.Value.FullName, p.Key.LastWriteTimeUtc);
			}
			return getCacheDir(folder);
		}
	}
}

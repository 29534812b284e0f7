/*
 * The list of files (name relative to its folder with '/', size, last write time in ms since 1970 UTC)
 * under file:// URLs, down to maxDepth sub-folder levels. toBytes writes it, fromBytes reads it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace pelvabex.io
{
	public class FileList
	{
		/// <summary>
		/// One listed file. The name is relative to the url it was found under; for a plain file
		/// url it is just the file name.
		/// </summary>
		public class Entry
		{
			public string mName;
			public long mSize;
			public long mTime;
		}

		/// <summary>
		/// The tick count of the Unix epoch in UTC. Subtracting it turns DateTime ticks into an
		/// offset from the epoch, and adding it turns one back.
		/// </summary>
		private static readonly long EpochTicks = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;

		public readonly List<Entry> mEntries = new List<Entry>();

		/// <summary>
		/// Only fromBytes uses this, to start an empty list and fill it from the bytes.
		/// </summary>
		private FileList()
		{
		}

		public FileList(int maxDepth, string[] fileUrls)
		{
			foreach (string url in fileUrls)
			{
				string path = toPath(url);
				// A folder url adds its files with names relative to it. A file url adds only its
				// file name. A url naming neither is skipped without error.
				if (Directory.Exists(path))
				{
					addFolder(new DirectoryInfo(path), "", maxDepth);
				}
				else if (File.Exists(path))
				{
					addFile(new FileInfo(path), Path.GetFileName(path));
				}
			}
		}

		/// <summary>file:///C:/x, file:////x and file:///x give C:/x, /x and /x</summary>
		public static string toPath(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			// Removes extra leading slashes so that any run of two or more slashes leaves one.
			while (path.StartsWith("//"))
			{
				path = path.Substring(1);
			}
			if (path.Length > 2 && path[0] == '/' && path[2] == ':')
			{
				path = path.Substring(1);
			}
			return path;
		}

		public static long toMillis(DateTime utc)
		{
			// Integer division drops any sub-millisecond part. For example, 15000 ticks after the
			// epoch (1.5 ms) gives 1.
			return (utc.Ticks - EpochTicks) / TimeSpan.TicksPerMillisecond;
		}

		public static DateTime toDateTime(long millis)
		{
			return new DateTime(EpochTicks + millis * TimeSpan.TicksPerMillisecond, DateTimeKind.Utc);
		}

		private void addFolder(DirectoryInfo dir, string prefix, int depth)
		{
			foreach (FileInfo f in dir.GetFiles())
			{
				addFile(f, prefix + f.Name);
			}
			// depth is the number of subfolder levels still allowed. With depth 0 only this
			// folder's own files are listed; each level below passes depth - 1.
			if (depth > 0)
			{
				foreach (DirectoryInfo sub in dir.GetDirectories())
				{
					addFolder(sub, prefix + sub.Name + "/", depth - 1);
				}
			}
		}

		private void addFile(FileInfo f, string name)
		{
			mEntries.Add(new Entry { mName = name, mSize = f.Length, mTime = toMillis(f.LastWriteTimeUtc) });
		}

		public Entry find(string name)
		{
			// Returns the first entry whose name matches exactly and case-sensitively, or null.
			return mEntries.Find(e => e.mName == name);
		}

		public byte[] toBytes()
		{
			MemoryStream ms = new MemoryStream();
			using (BinaryWriter w = new BinaryWriter(ms, Encoding.UTF8))
			{
				// Writes an Int32 count, then for each entry a length-prefixed UTF-8 string and
				// two Int64 values. fromBytes must read them back in the same order.
				w.Write(mEntries.Count);
				foreach (Entry e in mEntries)
				{
					w.Write(e.mName);
					w.Write(e.mSize);
					w.Write(e.mTime);
				}
			}
			// ToArray still works after the writer has closed the MemoryStream.
			return ms.ToArray();
		}

		public static FileList fromBytes(byte[] data)
		{
			FileList list = new FileList();
			using (BinaryReader r = new BinaryReader(new MemoryStream(data), Encoding.UTF8))
			{
				int count = r.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					// Initializers run in written order, so name, size and time are read in the
					// order toBytes wrote them.
					list.mEntries.Add(new Entry { mName = r.ReadString(), mSize = r.ReadInt64(), mTime = r.ReadInt64() });
				}
			}
			return list;
		}
	}
}

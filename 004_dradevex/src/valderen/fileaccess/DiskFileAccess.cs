/*
 * Implements IFileAccess on the local file system. getRoots builds the starting paths from an
 * optional enforced root and the machine's drive letters. getFiles lists one folder as FileEntry
 * objects, files before directories. The other methods read, compare, copy, delete, create or
 * rename through System.IO, always using each entry's FullPathName. The only state is the root
 * given at construction, and Dispose does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using dradevex;

namespace valderen.fileaccess
{
	/// <summary>
	/// Access objects via disk.
	/// </summary>
	public class DiskFileAccess : IFileAccess
	{
		/// <summary>
		/// Null when built with the parameterless constructor; then getRoots offers every drive, or
		/// "/", with no subfolder appended.
		/// </summary>
		private string EnforcedRoot;

		public DiskFileAccess()
		{
		}

		public DiskFileAccess(string root)
		{
			// A root such as "/C:" loses its leading slash, so getRoots can find ':' at index 1
			// and treat it as a drive root.
			if (root.startsWith("/"))
			{
				root = root.substring(1);
			}
			this.EnforcedRoot = root;
		}

		public List<RootEntry> getRoots()
		{
			List<RootEntry> ret = new List<RootEntry>();
			
			// ist EnforcedRoot ein laufwerksbuchstabe?
			if (EnforcedRoot != null && EnforcedRoot.Length > 1 && EnforcedRoot[1] == ':')
			{
				// Example: "D:\maps" becomes the single root, and the drives are not enumerated.
				ret.Add(new RootEntry(EnforcedRoot, false));
			}
			else
			{
			
				string subPath = "";
				if (EnforcedRoot != null)
				{
					// Example: EnforcedRoot "maps" with drives C and D gives the roots "C:\maps\"
					// and "D:\maps\".
					subPath = EnforcedRoot + Path.DirectorySeparatorChar;
				}

				// Laufwerksbuchstaben holen
				string drive_letters = ApemapDriveManagement.getDriveLetters(false);
				if (drive_letters.Length == 0) // no drive letters (Linux): one root
				{
					ret.Add(new RootEntry("/" + subPath, false));
				}

				foreach (char letter in drive_letters)
				{
					string drive_id = letter + @":\";
					ret.Add(new RootEntry(drive_id + subPath, false));
				}
			}
			return ret;
		}

		public string RemoveRoot(string str)
		{
			// Drops the first three characters, the length of a drive prefix such as "C:\" as
			// built in getRoots.
			return str.substring(3);
		}

		public void Dispose()
		{
		}

		public byte[] getFileData(FileEntry fe)
		{
			using (var fs = new FileStream(fe.FullPathName, FileMode.Open))
			{
				byte[] ret = new byte[fe.FileSize];
				// One Read call must fill a buffer sized from fe.FileSize; a shorter read, such as
				// from a file smaller than recorded, throws.
				if (fs.Read(ret, 0, ret.Length) != ret.Length)
				{
					throw new Exception("Not enough data read!");
				}
				return ret;
			}
		}

		public void compareFiles(List<FileEntry> files1, List<FileEntry> files2)
		{
			// Entries are paired by index, so files2 needs at least files1.Count entries; the
			// first length or byte mismatch throws and stops the comparison.
			for (int i = 0; i < files1.Count; ++i)
			{
				byte[] data1 = getFileData(files1[i]);
				byte[] data2 = getFileData(files2[i]);
				if (data1.Length != data2.Length)
				{
					throw new Exception("(1)Difference: " + files1[i].FullPathName);
				}
				for (int k = 0; k < data1.Length; ++k)
				{
					if (data1[k] != data2[k])
					{
						throw new Exception("(2)Difference byte: " + k + " - " + files1[i].FullPathName);
					}
				}
			}
		}

		public List<FileEntry> getFiles(string path)
		{
			List<FileEntry> ret = Directory.GetFiles(path).Select(file =>
			   {
			   	return new FileInfo(file);
			   	}).Select(fi =>
				{
					// The last write time becomes the number of milliseconds since
					// java.util.Date.JavaEpoch.
					long dt = (long)(fi.LastWriteTime - java.util.Date.JavaEpoch).TotalMilliseconds;
					return new FileEntry(Path.GetFileName(fi.Name), false, fi.Length, dt)
					{
						FullPathName = Path.Combine(path, fi.Name)
					};
				}
				).ToList();

			// Directories are appended after all files, with size and time both set to 0.
			Directory.GetDirectories(path).Select(dir =>
				{
					return new FileEntry(Path.GetFileName(dir), true, 0L, 0L)
					{
						FullPathName = Path.Combine(path, dir)
					};
				}
				).ToList().ForEach(fe =>
				{
					ret.Add(fe);
				});

			return ret;
		}

		public void upload(string localFile, string remoteFolder,long fileSizeofExistingFile, System.Action<string, long, long> progress)
		{
			var fileName = Path.Combine(remoteFolder, Path.GetFileName(localFile));
			// File.Copy without overwrite fails on an existing target, so the existing file is
			// deleted first.
			if (File.Exists(fileName))
			{
				File.Delete(fileName);
			}
			File.Copy(localFile, fileName);
		}

		public void download(string remoteFile, string localFolder, System.Action<string, long, long> progress)
		{
			// localFolder may name a directory, where the copy keeps the source file name, or a
			// target file path that is replaced.
			if (Directory.Exists(localFolder))
			{
				File.Copy(remoteFile, Path.Combine(localFolder, Path.GetFileName(remoteFile)), true);
			}
			else
			{
				if (File.Exists(localFolder))
				{
					File.Delete(localFolder);
				}
				File.Copy(remoteFile, localFolder);
			}
		}

		public void delete(FileEntry fe, System.Action<string, long, long> progress)
		{
			if (fe.IsDirectory)
			{
				// Recursive, so the directory's contents are deleted with it.
				Directory.Delete(fe.FullPathName,true);
			}
			else
			{
				File.Delete(fe.FullPathName);
			}
		}

		public FileEntry createDirectory(FileEntry root, string dirName)
		{
			Directory.CreateDirectory(Path.Combine(root.FullPathName, dirName));
			return new FileEntry(dirName,true, 0L, 0L)
			{
				FullPathName = Path.Combine(root.FullPathName, dirName),
			};
		}
	
		public void renameEntry(FileEntry fe, string newName)
		{
			if (fe.IsDirectory)
			{
				// The entry stays in its parent directory; only the last path segment changes to
				// newName.
				Directory.Move(fe.FullPathName, Path.Combine(Path.GetDirectoryName(fe.FullPathName), newName));
			}
			else
			{
				File.Move(fe.FullPathName, Path.Combine(Path.GetDirectoryName(fe.FullPathName), newName));
			}
		}
	}
}

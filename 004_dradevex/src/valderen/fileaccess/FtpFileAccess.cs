/*
 * Gives FTP-based file access to a phone over a single FtpClient session. The tracked working
 * directory lets repeated ChangeDir calls be skipped. Each operation first changes into the
 * relevant folder and then acts by name: listing, download, upload and directory creation. Uploads
 * create missing parent folders recursively and remember the folders they created in folderExists.
 * Dispose closes the client, and rename always throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using valderen.ftp;

namespace valderen.fileaccess
{
	public class FtpFileAccess : IFileAccess, IDisposable
	{
		FtpClient client;
		string currentFolder = null;

		public FtpFileAccess(String url, string root)
		{
			// The root is stored with a leading "/", e.g. "maps" becomes "/maps".
			if (root.startsWith("/") == false)
			{
				root = "/" + root;
			}
			this.root = root;

			if (url.StartsWith("ftp://") == false)
			{
				throw new Exception("FtpFileAcccess: Invalid Url \"" + url + "\"!");
			}
			client = new FtpClient(url.Substring(6), "anonymous", "", 10, int.Parse(System.Configuration.ConfigurationManager.AppSettings["PhoneFtpPort"] ?? "1521"));
		}

		public FtpFileAccess(String url)
			: this(url, "/")
		{
		}

		/// <summary>
		/// Close the connection when object gets destroyed
		/// </summary>
		public void Dispose()
		{
			client.Close();
		}

		/// <summary>
		/// return the main dirs
		/// </summary>
		/// <returns></returns>
		public List<RootEntry> getRoots()
		{
			List<RootEntry> ret = new List<RootEntry>();
			// Always exactly one root, marked as a possible connected phone.
			ret.Add(new RootEntry(root, true));
			return ret;
		}
		private Dictionary<string, bool> folderExists = new Dictionary<string, bool>();
		private String root;

		public string RemoveRoot(string str)
		{
			// Drops exactly the first character, e.g. "/maps" gives "maps".
			return str.substring(1);
		}

		public List<FileEntry> getFiles(string path)
		{
			// GetFileList lists the current directory, so the change into path must come first.
			ensureFolder(path);
			return client.GetFileList();
		}


		public void upload(string localFile, string remoteFolder, long fileSizeOfExistingFile, Action<string, long, long> progress)
		{
			// make sure that path exists
			ensureFolderExists(remoteFolder);

			// Now the rest
			this.client.Upload(localFile, fileSizeOfExistingFile, progress);
		}


		public void download(string remoteFile, string localFilename, Action<string, long, long> progress)
		{
			string dir = Path.GetDirectoryName(remoteFile);
			string filename = Path.GetFileName(remoteFile);
			ensureFolder(dir);
			this.client.Download(filename, localFilename, 0, progress);
		}

		private void ensureFolderExists(string folder)
		{
			// Empty or separator-only paths mean the root, which needs no creation.
			if (folder.Trim() == "/" || folder.Trim() == "\\" || folder.Trim() == "")
			{
				ensureFolder("/");
				return;
			}
			// already did before
			if (this.folderExists.ContainsKey(folder))
			{
				ensureFolder(folder);
				return;
			}

			// The parent is handled first, e.g. "/a/b/c" ensures "/a/b", then "/a", then "/". It
			// then moves into the parent, creates "c" by name, records it and moves into it.
			// Path.GetDirectoryName returns backslashes, hence the Replace calls.
			ensureFolderExists(Path.GetDirectoryName(folder).Replace('\\', '/'));
			ensureFolder(Path.GetDirectoryName(folder).Replace('\\', '/'));
			this.client.MakeDir(Path.GetFileName(folder).Replace('\\', '/'));
			this.folderExists[folder] = true;
			ensureFolder(folder.Replace('\\', '/'));
		}

		private void ensureFolder(string folder)
		{
			folder = folder.replace('\\', '/');
			// The cache compares normalised text, so "\a" and "/a" count as the same folder.
			if (this.currentFolder != folder)
			{
				this.client.ChangeDir(folder);
				this.currentFolder = folder;
			}
		}

		public void delete(FileEntry fe, Action<string, long, long> progress)
		{
			string path = fe.FullPathName.Replace('\\', '/');
			if (fe.IsDirectory)
			{
				// Children are deleted before RemoveDir, because a directory must be emptied
				// first; getFiles also moves the working directory into path.
				var files = this.getFiles(path);
				files.ForEach(f => delete(f, progress));
				this.client.RemoveDir(path);
			}
			else
			{
				this.client.DeleteFile(path);
			}
		}

		public FileEntry createDirectory(FileEntry root, string dirName)
		{
			ensureFolder(root.FullPathName);
			this.client.MakeDir(dirName);

			// On Windows Path.Combine joins with a backslash; ensureFolder converts it when this
			// entry is used later.
			FileEntry ret = new FileEntry(dirName, true, 0, 0);
			ret.FullPathName = Path.Combine(root.FullPathName, dirName);

			return ret;
		}

		public void renameEntry(FileEntry fe, String newName)
		{
			// should never be called, a phone must have a fixed folder structure, no user changes needed
			throw new Exception("Umbenennen wir nicht unterstützt!");
		}
	}
}

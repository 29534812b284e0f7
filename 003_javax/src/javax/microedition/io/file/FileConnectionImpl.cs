/*
 * Implements a file connection over the local file system. The constructor translates the file URL
 * into a native path once, and queries then answer with System.IO calls on that path. Directory
 * listings come back as PathEnumerator objects that hold bare names, with directories marked by a
 * trailing slash. The static helpers convert between URLs and paths and move certain paths under
 * the registry root, without needing an instance. Streams opened here are wrapped in the java.io
 * types so callers can use DataInputStream and DataOutputStream on them.
 */
using System;
using System.IO;
using java.lang;
using java.io;
using java.util;

using System.Windows.Forms;


namespace javax.microedition.io.file {
	public class FileConnectionImpl : FileConnection {
		
		private string path;
		private string url;
		
		public bool checkWriteablePath()
		{
			return true;
		}
		
		public static string correctPath(string path) {
			bool wasUrl = false;
			if (path.StartsWith("file:")) {
				path = toPath(path);
				wasUrl = true;
			}
		
			// for Export to out host environment
			int i = path.IndexOf("Documents/navbr/");
			// Only paths that contain Documents/navbr/ are moved. For example,
			// /x/Documents/navbr/maps/a keeps navbr/maps/a and combines it with the local path of
			// FileSystemRegistry.GetRoot(), turned back into a URL if the input was one.
			if (i >= 0) {
				i = path.IndexOf("/navbr/");
				string newPath = path.Substring(i + 1);
				
				newPath = Path.Combine(toPath(FileSystemRegistry.GetRoot()),newPath);
				
				if (wasUrl) {
					newPath = toUrl(newPath);
				}
								
				return newPath;
			}
						
			if (wasUrl) {
				path = toUrl(path);
			}
			return path;
		}
		
		
		public static string toPath(string url) {
			if (url.StartsWith("file:////")) {
				return url.Substring(8);
			} else {
				return url.Substring(7);
			}
		}
		
		public static string toUrl(string path) {
			if (path.StartsWith("/")) {
				return "file://" + path;
			} else {
				return "file:///" + path;
			}
		}

		public FileConnectionImpl(string url) {
			this.url = url;
			path = toPath(url);
			// A drive letter behind a leading slash, as in /C:/a, loses the slash to give C:/a,
			// and then C:\a where the platform separator is a backslash.
			if (path.StartsWith("/") && path.IndexOf(':') == 2) {
				path = path.Substring(1);
			}
			path = path.Replace('/', Path.DirectorySeparatorChar);
		}


		public string getName() {
			return Path.GetFileName(path);
		}

		public string getURL() {
			// Directory URLs always end in a slash, which is added when the stored URL lacks one;
			// the file system is checked on every call.
			if (isDirectory()) { 
				if (url.EndsWith("/")) {
					return url;
				} else {
					return url+"/";
				}
			} else {
				return url;
			}
		}

		public Enumeration list(string pattern, bool includeHidden) {
			// '*' in the pattern stands for any characters; hidden files are not told apart.
			string filter = "^" + System.Text.RegularExpressions.Regex.Escape(pattern).Replace("\\*", ".*") + "/?$";
			System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
			for (Enumeration e = list(); e.hasMoreElements(); ) {
				string n = (string)e.nextElement();
				if (System.Text.RegularExpressions.Regex.IsMatch(n, filter)) {
					names.Add(n);
				}
			}
			return new PathEnumerator(names.ToArray());
		}

		public Enumeration list() {
			string[] dirs = Directory.GetDirectories(path);
			string[] files = Directory.GetFiles(path);
			string[] names = new string[dirs.Length+files.Length];
			Array.Copy(dirs,names,dirs.Length);
			Array.Copy(files,0,names,dirs.Length,files.Length);
			for (int i=0; i<names.Length; ++i) {
				string n = Path.GetFileName(names[i]);
				// Directories come first, each with a trailing slash, followed by the plain file
				// names.
				names[i]= i < dirs.Length ? n + "/" : n;
			}
			return new PathEnumerator(names);
		}


		public void delete() {
			if (Directory.Exists(path)) {
				Directory.Delete(path);
			} else {
				System.IO.File.Delete(path);
			}
		}

		public string getPath() {
			// Returns the containing folder with a forward slash appended.
			return Path.GetDirectoryName(path)+"/";
		}

		public bool isOpen() {
			return true;
		}

		public void create() {
			// FileMode.CreateNew throws if the file already exists; the stream is closed at once,
			// which leaves an empty file.
			new FileStream(path, FileMode.CreateNew).Close();
		}

		public bool canRead() {
			return true;
		}

		public bool canWrite() {
			return true;
		}

		public bool exists() {
			// A directory counts as existing, and any error while checking a file is treated as
			// absent.
			if (isDirectory()) { 
				return true;
			}
			try {
				return System.IO.File.Exists(path);
			} catch {
			}
			return false;
		}

		public bool isDirectory() {
			try {
				return Directory.Exists(path);
			} catch {
				return false;
			}
		}

		public bool isHidden() {
			return false;
		}

		public long lastModified() {
			FileInfo info = new FileInfo(path);
			// Converts the local write time to UTC and counts the milliseconds since the Java
			// epoch defined by java.util.Date.
			return (long)(info.LastWriteTime.ToUniversalTime() - java.util.Date.JavaEpoch).TotalMilliseconds;
		}

		public void mkdir() {
			Directory.CreateDirectory(path);
			if (path.EndsWith("/net") || path.EndsWith("/net/") || path.EndsWith("/maps")
				|| path.EndsWith("/maps/") || path.EndsWith("/touren") || path.EndsWith("/touren/")) {
				setNoBackup(path);
			}
		}
		
		public static bool setNoBackup(string path) {
			try {
				return true;
			} catch (System.Exception) {
				 return false;
			}
		}

		private static void createDirectoryRecursive(string path) {
			if (Directory.Exists(path)) {
				return;
			}
			
			// Recurses to the nearest existing ancestor first, then creates each level on the way
			// back down.
			createDirectoryRecursive(Path.GetDirectoryName(path));
			
			Directory.CreateDirectory(path);
		}

		public void mkdirs() {
			createDirectoryRecursive(path);
		}

		public void rename(string newName) {
			if (Directory.Exists(path)) {
				// The trailing separator is trimmed first so that GetDirectoryName returns the
				// parent rather than the directory itself; the new name is then placed beside the
				// old one.
				Directory.Move(path, Path.Combine(Path.GetDirectoryName(path.TrimEnd(Path.DirectorySeparatorChar)),newName));
			} else {
				System.IO.File.Move(path, Path.Combine(Path.GetDirectoryName(path),newName));
			}
		}
		
		public OutputStream openOutputStream(long byteOffset) {
			try {
				// OpenOrCreate does not truncate, so writing from byteOffset overwrites bytes in
				// place and leaves any longer tail of the file intact.
				FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write);
				fs.Seek(byteOffset,SeekOrigin.Begin);
				return new OutputStream(fs);
			} catch (System.Exception e) {
				// Any failure, such as a missing folder, surfaces as java.io.IOException carrying
				// the path and the original message.
				throw new java.io.IOException("openOutputStream() - "+path+" "+e.Message);
			}
		}

		public long totalSize() {
			if (isDirectory()) { 
				// A directory reports this fixed value instead of a measured size; a file reports
				// its length, or 0 when its information cannot be read.
				return 8000000000L;
			}
			try {
				FileInfo info = new FileInfo(path);
				return info.Length;
			} catch  {
				return 0L;
			}
		}

		public long availableSize() {
			return totalSize();
		}

		public long usedSize() {
			return totalSize() - availableSize();
		}

		public long directorySize(bool includeSubDirs) {
			return availableSize();
		}

		public long fileSize() {
		   	return totalSize();
		}

		public void setReadable(bool readable) {

		}

		public void setWritable(bool writable) {

		}

		public void setHidden(bool hidden) {

		}

		public void truncate(long byteOffset)  {

		}
		
		public void setFileConnection(string fileName) {
			
		}
		
		public InputStream openInputStream() {
			try {
				FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
				return new InputStream(fs);
			} catch (System.Exception e) {
				throw new java.io.IOException(e.Message ?? "");
			}
		}
		
		public DataInputStream openDataInputStream() {
			return new DataInputStream(openInputStream());
		}
		
		public void close() {
			
		}
		
		public OutputStream openOutputStream() {
			return openOutputStream(0);
		}
		
		public DataOutputStream openDataOutputStream() {
			return new DataOutputStream(openOutputStream());
		}
	}
	
	
	
	class PathEnumerator : java.util.Enumeration
	{
		int index = 0;
		
		string[] paths;
		
		public PathEnumerator(string[] paths)
		{
			this.paths = paths;
			index = 0;
		}
		
		public bool hasMoreElements()
		{
			return index < paths.Length;
		}
		
		public object nextElement()
		{
			// Past the end this returns null instead of throwing, so callers should test
			// hasMoreElements first.
			if (index < paths.Length)
				return paths[index++];
			return null;
		}
	}
}

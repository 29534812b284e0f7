/*
 * Builds a plain-text diagnostic report of the operating system, the current and installed .NET
 * Framework runtimes, and every file under two program folders. GetInfo appends the sections in
 * order. The install folder comes from a per-user registry value and the working folder from the
 * user's documents folder; each is walked recursively with one line per file. Lookups throw
 * instead of returning error values, and GetInfo's catch blocks turn those failures into report
 * text.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.IO;
using System.Windows.Forms;

namespace dradevex.Analysis {
	public class ApemapInfo {
		#region system
		public static String GetInfo() {
			StringBuilder ret = new StringBuilder();

			// Kept separate so that a failure reading the OS or runtime version does not stop the
			// later sections.
			try {
				ret.Append(string.Format("OS:\r\n  => {0}\r\n\r\n", Environment.OSVersion.VersionString));
				ret.Append(string.Format(".NET Current:\r\n  => {0}\r\n\r\n", Environment.Version));
			} catch (Exception e) {
				ret.Append("ERROR OS: " + e);
			}
			// One catch covers all later sections: an exception, such as one from an unreadable
			// directory, ends the report there but keeps the text built so far.
			try {
				ret.Append(".NET Versions:\r\n");
				List<String> vers = GetInstalledDotNetRuntimes();
				foreach (String version in vers) {
					ret.Append(string.Format("  => {0}\r\n", version));
				}
				ret.Append("\r\n");
				ret.Append("ape@map Info:\r\n");
				String apemapPath = GetApemapFolder();
				if (apemapPath == null) {
					ret.Append(string.Format("  => apemap nicht installiert\r\n\r\n"));
				} else {
					ret.Append(GetFileInfoMultiple(apemapPath));
				}
				ret.Append("\r\n");
				ret.Append("ape@map Working Folder Files:\r\n");
				String workingPath = GetApemapWorkingFolder();
				if (workingPath == null) {
					ret.Append(string.Format("  => Working Folder nicht gefunden.\r\n\r\n"));
				} else {
					ret.Append(GetFileInfoMultiple(workingPath));
				}
				ret.Append("\r\n");
			} catch (Exception e) {
				ret.Append("ERROR: " + e);
			}
			return ret.ToString();
		}

		public static String GetFileInfo(String file) {
			FileInfo finfo = new FileInfo(file);
			// The "0,0" format adds the current culture's group separators, so 1234567 gives
			// "1,234,567" under en-US; {1,10} then right-aligns the size in ten characters.
			String size = String.Format("{0:0,0}", finfo.Length);
			return String.Format("{0} {1,10}", finfo.CreationTime.ToString(), size);
		}

		/// <summary>
		/// Adds the files of dir before walking each subdirectory, collecting every path into the
		/// caller's list.
		/// </summary>
		public static void GetFilesRecursive(String dir, List<String> ret) {
			String[] dirs = Directory.GetFiles(dir);
			foreach (String f in dirs) {
				ret.Add(f);
			}
			dirs = Directory.GetDirectories(dir);
			foreach (String d in dirs) {
				GetFilesRecursive(Path.Combine(dir, d), ret);
			}
		}

		/// <summary>
		/// Returns null when the per-user key does not exist or has no "folder" value.
		/// </summary>
		public static String GetApemapFolder() {
			string key = @"SOFTWARE\valderen\apemap";
			using (RegistryKey rkey = Registry.CurrentUser.OpenSubKey(key)) {
				if(rkey != null) {
					String val = (String)rkey.GetValue("folder");
					return val;
				}
			}
			return null;
		}

		public static List<String> GetInstalledDotNetRuntimes() {
			List<string> ret = new List<string>();
			string keyPath = @"SOFTWARE\Microsoft\NET Framework Setup\NDP";
			RegistryKey baseKey = Registry.LocalMachine.OpenSubKey(keyPath);
			String[] keyNames = baseKey.GetSubKeyNames();
			foreach (string keyName in keyNames) {
				RegistryKey key = baseKey.OpenSubKey(keyName);
				String version = (String)key.GetValue("Version");
				ret.Add(version);
			}
			return ret;
		}

		public static String GetApemapWorkingFolder() {
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "apemap");
		}

		private static string GetFileInfoMultiple(String apemapFolder) {
			StringBuilder ret = new StringBuilder();
			ret.Append(string.Format("  => folder: \"{0}\"\r\n", apemapFolder));
			List<String> files = new List<string>();
			GetFilesRecursive(apemapFolder, files);
			foreach (String f in files) {
				// Substring strips the folder prefix from each path, so folder "C:\a" and file
				// "C:\a\b\x.txt" print as "\b\x.txt".
				ret.Append(string.Format("  => file: {0} - \"{1}\"\r\n", GetFileInfo(f), f.Substring(apemapFolder.Length)));
			}
			return ret.ToString();
		}
		#endregion

		#region exception
		public class MultiException : Exception {
			public List<Exception> Exceptions = new List<Exception>();
		}
		#endregion
	}
}

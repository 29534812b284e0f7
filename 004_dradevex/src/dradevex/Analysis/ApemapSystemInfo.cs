/*
 * Builds a plain-text diagnostic report with CRLF line breaks. It covers the OS and current
 * runtime, the .NET runtimes listed under the registry's NDP key, and recursive file listings of
 * the install folder and the working folder. The install folder comes from a current-user registry
 * value, and the working folder is "apemap" under the user's Personal folder. Errors are caught
 * per block and written into the text, so GetInfo returns a string instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;
using System.IO;

namespace dradevex.Analysis
{
    public class ApemapSystemInfo
    {
        /// <summary>
        /// Exception holding a list of other exceptions; the list starts empty so items can be
        /// added without a null check.
        /// </summary>
        public class MultiException : Exception
        {
            public List<Exception> Exceptions = new List<Exception>();
        }

        /// <summary>
        /// Summary text about the system, the installed .NET runtimes
        /// and the apemap installation and working folders.
        /// </summary>
        public static string GetInfo()
        {
            StringBuilder sb = new StringBuilder();
            // The OS and runtime lines sit in their own try, so a failure here still lets the
            // registry and folder sections run.
            try
            {
                sb.Append(String.Format("OS:\r\n  => {0}\r\n\r\n", Environment.OSVersion.VersionString));
                sb.Append(String.Format(".NET Current:\r\n  => {0}\r\n\r\n", Environment.Version));
            }
            catch (Exception exc) { sb.Append("ERROR OS: " + exc); }

            // Any failure in this block ends the rest of it, leaving the text built so far
            // followed by "ERROR:" and the exception.
            try
            {
                sb.Append(".NET Versions:\r\n");
                List<string> dotnetVersions = GetInstalledDotNetRuntimes();
                foreach (string version in dotnetVersions)
                {
                    sb.Append(String.Format("  => {0}\r\n", version));
                }
                sb.Append("\r\n");

                sb.Append("ape@map Info:\r\n");
                {
                    string apemapFolder = GetApemapFolder();
                    if (apemapFolder == null)
                    {
                        sb.Append("  => apemap nicht installiert\r\n\r\n");
                    }
                    else
                    {
                        sb.Append(GetFileInfoMultiple(apemapFolder));
                    }
                    sb.Append("\r\n");

                    sb.Append("ape@map Working Folder Files:\r\n");
                    {
                        string apemapWorkingFolder = GetApemapWorkingFolder();
                        // Path.Combine never yields null here, so it is the existence check that
                        // catches a missing Documents subfolder.
                        if (apemapWorkingFolder == null || !Directory.Exists(apemapWorkingFolder))
                        {
                            sb.Append("  => Working Folder nicht gefunden.\r\n\r\n");
                        }
                        else
                        {
                            sb.Append(GetFileInfoMultiple(apemapWorkingFolder));
                        }
                        sb.Append("\r\n");
                    }
                }
            }
            catch (Exception exc) { sb.Append("ERROR: " + exc); }

            return sb.ToString();
        }

        public static string GetFileInfo(string file)
        {
            FileInfo fi = new FileInfo(file);
            // The "0,0" format groups thousands with the current culture's separator and shows at
            // least two digits, e.g. 1234567 gives "1,234,567" and 5 gives "05".
            String length = String.Format("{0:0,0}", fi.Length);
            // The size is right-aligned in a 10-character field after the creation time.
            return String.Format("{0} {1,10}", fi.CreationTime.ToString(), length);
        }

        private static string GetFileInfoMultiple(string apemapFolder)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(String.Format("  => folder: \"{0}\"\r\n", apemapFolder));
            List<string> files = new List<string>();
            GetFilesRecursive(apemapFolder, files);
            foreach (string file in files)
            {
             
                // Cutting off the folder prefix leaves a relative path, which starts with a
                // separator when the folder has no trailing one.
                sb.Append(String.Format("  => file: {0} - \"{1}\"\r\n", GetFileInfo(file),file.Substring(apemapFolder.Length)));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Depth-first: each directory's files are added before its subdirectories are visited, and
        /// everything is appended to the caller's list.
        /// </summary>
        public static void GetFilesRecursive(string dir, List<string> ret)
        {
            foreach (string file in Directory.GetFiles(dir))
            {
                ret.Add(file);
            }
            foreach (string subdir in Directory.GetDirectories(dir))
            {
                GetFilesRecursive(Path.Combine(dir, subdir), ret);
            }
        }

        public static string GetApemapFolder()
        {
            // Returns the string in the "folder" value, or null when the key or value is missing.
            string subKey = "SOFTWARE\\valderen\\apemap";
            using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(subKey))
            {
                if (rk != null)
                {
                    return (String)rk.GetValue("folder");
                }
            }
            return null;
        }

        public static List<string> GetInstalledDotNetRuntimes()
        {
            List<string> versions = new List<string>();
            string subKey = "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP";

            // Every subkey under NDP counts as one runtime. A subkey without a "Version" value
            // adds null, which String.Format prints as an empty entry.
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(subKey);
            if (rk == null) return versions;
            string[] skn = rk.GetSubKeyNames();
            foreach (string name in skn)
            {
                RegistryKey rk2 = rk.OpenSubKey(name);
                String version = (string)rk2.GetValue("Version");
                versions.Add(version);
            }
            return versions;
        }

        public static string GetApemapWorkingFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "apemap");
        }
    }
}

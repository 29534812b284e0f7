/*
 * Stands in for the Windows Portable Devices (WPD) access that WpdFileAccess drives: each
 * subfolder of the folder named by the appSettings key "WpdDevicesFolder" is presented as one
 * portable device (root "<subfolder>/"); paths are "<device>/<path on the device>".
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;

namespace valderen.fileaccess
{
    public class WpdFileAccessImplementation
    {
        private Action<string> mLogError;

        public WpdFileAccessImplementation(Action<string> logError)
        {
            mLogError = logError;
        }

        private static string BaseFolder
        {
            get { return ConfigurationManager.AppSettings["WpdDevicesFolder"]; }
        }

        private static string local(string path)
        {
            return Path.Combine(BaseFolder, path.Replace('\\', '/').TrimStart('/'));
        }

        public List<RootEntry> getRoots()
        {
            if (BaseFolder == null || !Directory.Exists(BaseFolder))
            {
                if (BaseFolder != null)
                {
                    mLogError("WPD: no devices folder " + BaseFolder);
                }
                return new List<RootEntry>();
            }
            return Directory.GetDirectories(BaseFolder).OrderBy(d => d)
                .Select(d => new RootEntry(Path.GetFileName(d) + "/", true)).ToList();
        }

        /// <summary>
        /// Empty because getRoots reads the devices folder on every call, so there is no device
        /// list to refresh. The WPD device manager, by contrast, keeps a list that
        /// RefreshDeviceList must renew before newly connected devices show up.
        /// </summary>
        public void refreshDevices()
        {
        }

        public string RemoveRoot(string str)
        {
            str = str.Replace('\\', '/').TrimStart('/');
            int p = str.IndexOf('/');
            return p < 0 ? "" : str.Substring(p + 1);
        }

        private static FileEntry entry(string path, string name)
        {
            string full = local(path);
            bool dir = Directory.Exists(full);
            return new FileEntry(name, dir, dir ? 0 : new FileInfo(full).Length, 0) { FullPathName = path };
        }

        public List<FileEntry> getFiles(string path)
        {
            string dir = path.Replace('\\', '/').TrimEnd('/') + "/";
            return Directory.GetFileSystemEntries(local(path)).Select(f => entry(dir + Path.GetFileName(f), Path.GetFileName(f))).ToList();
        }

        public void upload(string localFile, string remoteFolder, long fileSizeOfExistingFile, Action<string, long, long> progress)
        {
            long size = new FileInfo(localFile).Length;
            File.Copy(localFile, Path.Combine(local(remoteFolder), Path.GetFileName(localFile)), true);
            if (progress != null)
            {
                progress(Path.GetFileName(localFile), size, size);
            }
        }

        public void download(string remoteFile, string localFolder, Action<string, long, long> progress)
        {
            string target = Directory.Exists(localFolder) ? Path.Combine(localFolder, Path.GetFileName(remoteFile.Replace('\\', '/'))) : localFolder;
            File.Copy(local(remoteFile), target, true);
            if (progress != null)
            {
                long size = new FileInfo(target).Length;
                progress(Path.GetFileName(target), size, size);
            }
        }

        public void delete(string path, Action<string, long, long> progress)
        {
            if (Directory.Exists(local(path)))
            {
                Directory.Delete(local(path), true);
            }
            else
            {
                File.Delete(local(path));
            }
        }

        public FileEntry createDirectory(string root, string dirName)
        {
            string path = root.Replace('\\', '/').TrimEnd('/') + "/" + dirName;
            Directory.CreateDirectory(local(path));
            return entry(path, dirName);
        }

        public void renameEntry(string path, string newName)
        {
            string from = local(path);
            string to = Path.Combine(Path.GetDirectoryName(from.TrimEnd('/')), newName);
            if (Directory.Exists(from))
            {
                Directory.Move(from, to);
            }
            else
            {
                File.Move(from, to);
            }
        }
    }
}

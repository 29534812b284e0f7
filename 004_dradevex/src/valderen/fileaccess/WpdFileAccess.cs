/*
 * Adapts one shared WpdFileAccessImplementation to the IFileAccess interface, converting its
 * entries into RootEntry and FileEntry objects. Every WpdFileAccess instance uses the same lazily
 * created implementation, and each call locks on it, so operations from different instances run
 * one at a time. An optional enforced root replaces the device root list with that single entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace valderen.fileaccess
{
    public class WpdFileAccess : IFileAccess, IDisposable
    {
        private static WpdFileAccessImplementation wpdSingleInstance = null;
        private static WpdFileAccessImplementation Instance
        {
            get
            {
                // Double-checked creation: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both passed the outer test from each
                // creating one.
                if (null == wpdSingleInstance)
                {
                    lock (typeof(WpdFileAccess))
                    {
                        if (null == wpdSingleInstance)
                            wpdSingleInstance = new WpdFileAccessImplementation(dradevex.Log.logErrorNoUi);
                    }
                }
                return wpdSingleInstance;
            }
        }

        private WpdFileAccessImplementation wpd;
        private string EnforcedRoot = null;

        public WpdFileAccess(string enforcedRoot)
        {
            EnforcedRoot = enforcedRoot;
            wpd = WpdFileAccess.Instance;
        }

        #region IFileAccess Members

        public List<RootEntry> getRoots()
        {
            lock (wpd)
            {
                // With an enforced root, the implementation is not asked for its roots at all.
                if (null != EnforcedRoot)
                    return new List<RootEntry>(new RootEntry[] { new RootEntry(EnforcedRoot, true) });
                return (from r in wpd.getRoots()
                        select new RootEntry(r.Name, true)).ToList();
            }
        }

        public void refreshDevices()
        {
            lock (wpd)
            {
                wpd.refreshDevices();
            }

        }

        public string RemoveRoot(string str)
        {
            lock (wpd)
            {
                return wpd.RemoveRoot(str);
            }
        }

        /// <summary>
        /// Only takes and releases the lock, so it waits for any running call but leaves the shared
        /// instance alive for other users.
        /// </summary>
        public void Dispose()
        {
            lock (wpd)
            {
            }

        }

        public List<FileEntry> getFiles(string path)
        {
            lock (wpd)
            {
                // FullPathName is copied because delete, createDirectory and renameEntry later
                // address entries by that path.
                return (from f in wpd.getFiles(path)
                        select new FileEntry(f.Name, f.IsDirectory, f.FileSize, 0) { FullPathName = f.FullPathName }).ToList();
            }
        }

        public void upload(string localFile, string remoteFolder, long fileSizeOfExistingFile, Action<string, long, long> progress)
        {
            lock (wpd)
            {
                // The lock is held until the upload call returns, so other instances wait for the
                // whole transfer.
                wpd.upload(localFile, remoteFolder, fileSizeOfExistingFile, progress);
            }
        }

        public void download(string remoteFile, string localFolder, Action<string, long, long> progress)
        {
            lock (wpd)
            {
                wpd.download(remoteFile, localFolder, progress);
            }
        }

        public void delete(FileEntry fe, Action<string, long, long> progress)
        {
            lock (wpd)
            {
                wpd.delete(fe.FullPathName, progress);
            }

        }

        public FileEntry createDirectory(FileEntry root, string dirName)
        {
            lock (wpd)
            {
                var created = wpd.createDirectory(root.FullPathName, dirName);
                return new FileEntry(created.Name, created.IsDirectory, created.FileSize, 0) { FullPathName = created.FullPathName };
            }
        }

        public void renameEntry(FileEntry fe, string newName)
        {
            lock (wpd)
            {
                wpd.renameEntry(fe.FullPathName, newName);
            }
        }
        #endregion
    }
}

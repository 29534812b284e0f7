/*
 * Extension and helper methods on IFileAccess for sorting listings, listing recursively, and
 * uploading, downloading or copying whole folders. Bulk transfers run in two passes. A recursive
 * walk first counts files and sums their sizes, then the internal upload or download method walks
 * the same tree, carrying a running byte total by ref so progress gets file name, bytes so far and
 * grand total. Local folders are read through a DiskFileAccess so the same getFiles walk serves
 * both sides. Filter functions return true for paths to skip.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace valderen.fileaccess
{
    public static class FileAccessHelpers
    {
        public static IEnumerable<FileEntry> OrderBy_NameAscending(IEnumerable<FileEntry> entries)
        {
            return entries.OrderBy(f => f.Name);
        }

        public static IEnumerable<FileEntry> OrderBy_NameDescending(IEnumerable<FileEntry> entries)
        {
            return entries.OrderByDescending(f => f.Name);
        }

        /// <summary>
        /// The first entry's timestamp decides for the whole sequence: if it is 0, timestamps are
        /// taken as absent and the entries are sorted by name instead.
        /// </summary>
        public static IEnumerable<FileEntry> OrderBy_DateAscending(IEnumerable<FileEntry> entries)
        {
            if (entries.FirstOrDefault() != null && entries.First().LastChangeTimeStamp == 0)
            {
                return OrderBy_NameAscending(entries);
            }
            return entries.OrderBy(f => f.LastChangeTimeStamp);
        }

        public static IEnumerable<FileEntry> OrderBy_DateDescending(IEnumerable<FileEntry> entries)
        {
            if (entries.FirstOrDefault() != null && entries.First().LastChangeTimeStamp == 0)
            {
                return OrderBy_NameDescending(entries);
            }
            return entries.OrderByDescending(f => f.LastChangeTimeStamp);
        }

        public static void uploadFolder(this IFileAccess This, string localFolder, string remoteFolder, Func<string, bool> filterFunc, Action<string, long, long> progress)
        {        
            DiskFileAccess dfa = new DiskFileAccess();
            int fileCount = 0;
            long totalSize = 0;
            // This pass only sizes the tree; during it the progress callback receives the running
            // file count as its second argument.
            getFilesCountAndSizeRecursive(dfa, localFolder, filterFunc, ref fileCount, ref totalSize, progress);

            long totalBytesTransfered = 0;
            // Filtered folders and files are skipped here just as they were left out of totalSize.
            uploadFolderInternal(This, dfa, localFolder, remoteFolder, filterFunc, progress, ref totalBytesTransfered, totalSize);
        }
                
        public static List<FileEntry> getFilesSorted(this IFileAccess This, string path, Func<IEnumerable<FileEntry>, IEnumerable<FileEntry>> orderBy)
        {
            List<FileEntry> fes = This.getFiles(path);
            // Directories are placed before files, each group sorted separately by orderBy, or
            // kept in listing order when orderBy is null.
            List<FileEntry> dirs = new List<FileEntry>();
            List<FileEntry> files = new List<FileEntry>();
            fes.ForEach(fe =>
            {
                if (fe.IsDirectory)
                {
                    dirs.Add(fe);
                }
                else
                {
                    files.Add(fe);
                }
            });
            var dirsIt = orderBy != null ? orderBy(dirs) : dirs;
            var filesIt = orderBy != null ? orderBy(files) : files;

            return dirsIt.Concat(filesIt).ToList();
        }

        /// <summary>
        /// The two arrays are paired by index, so remoteFolders needs at least as many entries as
        /// localFolders. Any path that is not an existing directory is handled as a single file.
        /// </summary>
        public static void uploadFolderOrFileMulti(this IFileAccess This, string[] localFolders, string[] remoteFolders, Func<string, bool> filterFunc, Action<string, long, long> progress)
        {
            DiskFileAccess dfa = new DiskFileAccess();
            long totalSize = 0;
            foreach (var localFolder in localFolders)
            {
                int fileCount = 0;
                long folderSize = 0;
                if (System.IO.Directory.Exists(localFolder))
                {
                    getFilesCountAndSizeRecursive(dfa, localFolder, filterFunc, ref fileCount, ref folderSize, progress);
                }
                else
                {
                    // FileInfo.Length throws if the path is neither a directory nor an existing
                    // file.
                    folderSize = new System.IO.FileInfo(localFolder).Length;
                }
                totalSize += folderSize;
            }

            long totalBytesTransfered = 0;
            for (int i = 0; i < localFolders.Length; i++)
            {
                if (System.IO.Directory.Exists(localFolders[i]))
                {
                    long localbytes = 0;
                    // Each folder starts with its own zero counter; the wrapper adds the bytes
                    // from earlier entries so the caller sees one continuous count against the
                    // combined total.
                    This.uploadFolderInternal(dfa, 
                        localFolders[i], remoteFolders[i], filterFunc, 
                        (file, cur, total) =>
                        {
                            // Example: after a 5000-byte first entry, 200 bytes into the second
                            // folder is reported as 5200 of totalSize.
                            progress(file, totalBytesTransfered + cur, totalSize);
                        }, 
                        ref localbytes, totalSize);
                    totalBytesTransfered += localbytes;
                }
                else
                {
                    // For a single file, remoteFolders[i] holds the full remote file path; its
                    // directory part is the upload target.
                    string folderpart = System.IO.Path.GetDirectoryName(remoteFolders[i]);
                    FileEntry fe = null;
                    try
                    {
                        // Looks up an existing remote file with the same name and passes its size
                        // to upload; a failed listing counts as no existing file, size 0.
                        fe=This.getFiles(folderpart)
                            .Where(entry => entry.Name == System.IO.Path.GetFileName(localFolders[i]))
                            .ElementAtOrDefault(0);
                    }
                    catch (Exception)
                    { 
                    
                    }
                    long remotesize = fe != null ? fe.FileSize : 0;
                    long localtotal = totalBytesTransfered;
                    This.upload(localFolders[i], folderpart, remotesize, (file, cur, total) =>
                        {
                            localtotal = totalBytesTransfered + cur;
                            progress(file, localtotal, totalSize);
                        });
                    // localtotal holds the last reported position, so the running total advances
                    // by what the upload reported, not by the local file length.
                    totalBytesTransfered = localtotal;
                }
            }
        }
        
        /// <summary>
        /// Directories are recreated under destFolder and their entries copied recursively. Files
        /// go through a local temp folder, are optionally converted, then uploaded into destFolder.
        /// </summary>
        public static void transferFolderOrFile(IFileAccess source, FileEntry sourceEntry, IFileAccess dest, FileEntry destFolder, 
            Func<string,string> fileConverter)
        {
            if (sourceEntry.IsDirectory)
            {
                string folder = System.IO.Path.GetFileName(sourceEntry.FullPathName);
                var folderEntry = dest.createDirectory(destFolder, folder);
                source.getFiles(sourceEntry.FullPathName).ForEach(fe =>
                {
                    transferFolderOrFile(source, fe, dest, folderEntry, fileConverter);
                });
            }
            else
            {
                // GetTempFileName creates a unique empty file. Deleting it and creating a
                // directory of the same name gives a fresh folder in which the file keeps its own
                // name.
                string tempPath = System.IO.Path.GetTempFileName();
                System.IO.File.Delete(tempPath);
                System.IO.Directory.CreateDirectory(tempPath);

                var tempFileName = System.IO.Path.Combine(tempPath, System.IO.Path.GetFileName(sourceEntry.FullPathName));
                source.download(sourceEntry.FullPathName, System.IO.Path.Combine(tempPath, System.IO.Path.GetFileName(sourceEntry.FullPathName)), null);
                if (fileConverter != null)
                {
                    // The converter receives the downloaded path and returns the path of the file
                    // to upload, which may differ.
                    tempFileName = fileConverter(tempFileName);
                }
                dest.upload(tempFileName, destFolder.FullPathName, 0, null);
            }
        }

        /// <summary>
        /// The returned temp file belongs to the caller; nothing here deletes it.
        /// </summary>
        public static string downloadFileToTempfile(this IFileAccess This, string remoteFile)
        {
            var tempFile = System.IO.Path.GetTempFileName();
            This.download(remoteFile, tempFile, null);
            return tempFile;
        }

        public static void downloadFolder(this IFileAccess This, string remoteFolder, string localFolder, Action<string, long, long> progress)
        {
            int fileCount = 0;
            long totalSize = 0;
            // A null filter means every remote file is counted.
            getFilesCountAndSizeRecursive(This, remoteFolder, null, ref fileCount, ref totalSize, progress);

            long totalBytesRead = 0;
            downloadFolderInternal(This, remoteFolder, localFolder,
            (filename, bytesread, total) =>
            { 
                if(progress != null)
                {
                    // The lambda ignores the bytes it is given and reports totalBytesRead, which
                    // downloadFolderInternal raises only after each file finishes, so the value is
                    // the sum of completed files.
                    progress(filename, totalBytesRead, totalSize);
                }
            }, 
            ref totalBytesRead, totalSize);
        }

        /// <summary>
        /// filterFunc(isDirectory, path) returns true to skip. A negative maxNestingLevel means no
        /// depth limit, and 0 returns an empty list.
        /// </summary>
        public static List<FileEntry> getFileListRecursive(this IFileAccess This, string remoteFolder, Func<bool, string, bool> filterFunc, int maxNestingLevel, 
            Action<string, long, long> progress)
        {
            List<FileEntry> ret = new List<FileEntry>();
            getFileListRecursiveInternal(This, remoteFolder, filterFunc, 0, maxNestingLevel, progress, ret);
            return ret;
        }

        static void getFileListRecursiveInternal(IFileAccess This, string remoteFolder, Func<bool, string, bool> filterFunc, int nestingLevel, int maxNestingLevel,
            Action<string, long, long> progress, System.Collections.Generic.List<FileEntry> ret_files)
        {
            // Example: with maxNestingLevel 1 only the top folder's files are listed; its
            // subfolders are entered at level 1 and return at once.
            if (maxNestingLevel >= 0 && nestingLevel >= maxNestingLevel)
            {                
                return;
            }

            // A directory is filtered on its own path before it is listed, so a skipped folder
            // adds nothing from its subtree.
            if (filterFunc != null && filterFunc(true,remoteFolder))
            {
                return;
            }

            var files = This.getFiles(remoteFolder);
            foreach (var fe in files)
            {
                if (fe.IsDirectory)
                {
                    getFileListRecursiveInternal(This, System.IO.Path.Combine(remoteFolder, fe.Name), filterFunc, nestingLevel + 1, maxNestingLevel, progress,
                        ret_files);
                }
                else
                {
                    // Files are filtered by FullPathName, while directories were filtered by the
                    // combined path.
                    if (filterFunc == null || !filterFunc(false,fe.FullPathName))
                    {
                        ret_files.Add(fe);
                    }
                    if (progress != null)
                    {
                        // The second argument is the number of files collected so far; the third
                        // is 0 because no total is known.
                        progress("Dateien gefunden...",
                            ret_files.Count,
                            0);
                    }
                }
            }
        }

       /// <summary>
       /// Counts and sums the sizes of files that pass filterFunc, descending into subfolders
       /// unless the folder path itself is filtered. Results accumulate in the ref parameters
       /// across the recursion.
       /// </summary>
       static void getFilesCountAndSizeRecursive(this IFileAccess This, string remoteFolder, Func<string, bool> filterFunc, ref int fileCount, ref long totalSize, Action<string, long, long> progress)
        {
            if (filterFunc != null && filterFunc(remoteFolder))
            {
                return;
            }
            var files = This.getFiles(remoteFolder);
            foreach(var fe in files)
            {
                if (fe.IsDirectory)
                {
                    getFilesCountAndSizeRecursive(This, System.IO.Path.Combine(remoteFolder, fe.Name), filterFunc, ref fileCount, ref totalSize, progress);
                }
                else
                {
                    if (filterFunc == null || !filterFunc(System.IO.Path.Combine(remoteFolder, fe.Name)))
                    {
                        fileCount += 1;
                        totalSize += fe.FileSize;

                        if (progress != null)
                        {
                            progress("Dateien gefunden...",
                                fileCount, 0);
                        }
                    }
                }
            }
        }

       static void uploadFolderInternal(this IFileAccess This, DiskFileAccess dfa, string localFolder, string remoteFolder, Func<string, bool> filterFunc, Action<string, long, long> progress,
            ref long totalBytesTransfered, long totalBytes)
        {
            // Each folder call starts its own throttle at 0, while cur_progress counts from the
            // start of the whole transfer.
            long lastProgress = 0;
            if (filterFunc != null && filterFunc(localFolder))
            {
                return;
            }
            List<FileEntry> existing = new List<FileEntry>();
            try
            {
                // A remote folder that cannot be listed is treated as empty, so its files upload
                // with remote size 0.
                existing = This.getFiles(remoteFolder);
            }
            catch (Exception)
            {
            }
            List<FileEntry> files = dfa.getFiles(localFolder);
            foreach (var fe in files)
            {
                // Snapshot of the bytes done before this entry; the upload callback adds the
                // file's own progress to it.
                long transferredBefore = totalBytesTransfered;
                if (fe.IsDirectory)
                {                    
                    uploadFolderInternal(This, dfa, System.IO.Path.Combine(localFolder, fe.Name), System.IO.Path.Combine(remoteFolder, fe.Name),
                        filterFunc, progress, ref totalBytesTransfered, totalBytes);
                }
                else
                {
                    string localFile = System.IO.Path.Combine(localFolder, fe.Name);
                    if (filterFunc != null && filterFunc(localFile))
                    {
                        continue;
                    }
                    FileEntry remoteEntry = existing.Where(entry => entry.Name == fe.Name).ElementAtOrDefault(0);
                    long remotesize = remoteEntry != null ? remoteEntry.FileSize : 0;
                    This.upload(localFile, remoteFolder, remotesize, (filename, dataread, totalsize) =>
                        {
                            long cur_progress = transferredBefore + dataread;
                            // Reports only after more than 100000 bytes since the last report.
                            // Example: with lastProgress 0, a callback at 100001 reports and one
                            // at 150000 does not.
                            if (cur_progress - lastProgress > 100000)
                            {
                                lastProgress = cur_progress;
                                if (progress != null)
                                {
                                    progress(filename, cur_progress, totalBytes);
                                }
                            }
                        });

                    // The running total grows by the file's listed size once upload returns.
                    totalBytesTransfered += fe.FileSize;
                }
            }
        }

        static void downloadFolderInternal(this IFileAccess This, string remoteFolder, string localFolder, 
            Action<string, long, long> progress, ref long totalBytesRead, long totalBytes)
        {
            long lastProgress = 0;
            List<FileEntry> files = This.getFiles(remoteFolder);
            // Creates the local folder, including missing parents, before any file in it is
            // written, so an empty remote folder still yields an empty local one.
            System.IO.Directory.CreateDirectory(localFolder);
            foreach (var fe in files)
            {
                long readBefore = totalBytesRead;
                if (fe.IsDirectory)
                {
                    downloadFolderInternal(This, System.IO.Path.Combine(remoteFolder, fe.Name), System.IO.Path.Combine(localFolder, fe.Name),
                        progress, ref totalBytesRead, totalBytes);
                }
                else
                {
                    This.download(System.IO.Path.Combine(remoteFolder, fe.Name),
                        System.IO.Path.Combine(localFolder, fe.Name), (filename, dataread, totalsize) =>
                        {
                            long cur_progress = readBefore + dataread;
                            if (cur_progress - lastProgress > 100000)
                            {
                                lastProgress = cur_progress;
                                if (progress != null)
                                {
                                    progress(filename, cur_progress, totalBytes);
                                }
                            }
                        });
                    // As with upload, the running total grows by the listed FileSize once the
                    // download call returns.
                    totalBytesRead += fe.FileSize;
                }
            }
        }
    }
}

/*
 * Polls a list of source directories for files that are new or newer than their copy in a
 * destination directory, validates them, copies the valid ones over and reports them. A one-shot
 * System.Threading.Timer fires three seconds after start(); its callback stops the timer, runs the
 * check and re-arms it, so checks never overlap and a stop() between checks ends the cycle. The
 * directories and destination getter must be set before the first tick, otherwise the check
 * throws, is written to the console and retried. Progress and errors go to ProgressListener and
 * copied changes to NewOrChangedFilesDetected, both optional and called on the timer thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using pelvabex.map.overlay.importexport;
using pelvabex.map.overlay;
using pelvabex.util;
using pelvabex.plugins.FileSync;

namespace ralnoVan.sync
{
    /// <summary>
    /// Monitors directories for new or changed overlay files.
    /// 
    /// </summary>
    public class MonitorDirectoryManager
    {
        private Timer mTimer;
        private object mLock = new object();
        /// <summary>
        /// Delay before each check, and so the pause from the end of one check to the start of the
        /// next.
        /// </summary>
        private TimeSpan mTestIntervall = TimeSpan.FromSeconds(3);
        private List<DirectoryInfo> mDirectories;
        private Func<DirectoryInfo> mDestinationDirectoryGetter;

        public IProgressAndErrorListener ProgressListener { get; set; }

        public Action<List<MonitoredFileChange>> NewOrChangedFilesDetected { get; set; }

        public void start()
        {
            lock (mLock)
            {
                if (mTimer == null)
                {
                    // A period of 0 makes the timer fire once; OnTimerElapsed re-arms it by
                    // calling start() again.
                    mTimer = new Timer((object state) => { OnTimerElapsed(state); }, null, (int)mTestIntervall.TotalMilliseconds, 0);
                }
            }
        }
        /// <summary>
        /// Returns true only if a timer was running, which OnTimerElapsed uses to tell whether the
        /// cycle was stopped in the meantime.
        /// </summary>
        public bool stop()
        {
            lock (mLock)
            {
                Timer t = mTimer;
                if (t != null)
                {
                    t.Dispose();
                    mTimer = null;
                    return true;
                }
                return false;
            }
        }

        public void setMonitoredDirectories(List<DirectoryInfo> directories)
        {
            mDirectories = directories;
        }

        public void setDestinationDirectory(Func<DirectoryInfo> dir)
        {
            mDestinationDirectoryGetter = dir;
        }

        /// <summary>
        /// Raises the change callback with an empty list after sending "&gt;&gt;" as info, without
        /// scanning any folder; nothing happens when no callback is set.
        /// </summary>
        public void synchronize()
        {
            if (NewOrChangedFilesDetected != null)
            {
                if (ProgressListener != null)
                {
                    ProgressListener.OnInfo(">>");
                }

                NewOrChangedFilesDetected(new List<MonitoredFileChange>());
            }   
        }

        private void OnTimerElapsed(object state)
        {
            // The lock is reentrant, so stop() and start() can take it again here; holding it
            // keeps an outside stop() from running during a check.
            lock (mLock)
            {
                // If stop() already ran from outside, there is no timer, so the check is skipped
                // and the cycle is not re-armed.
                if (stop())
                {
                    try
                    {
                        CheckFolders();
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("ERROR: " + e.Message);
                    }

                    // Re-arms even after a failed check, so an error is retried three seconds
                    // later.
                    start();
                }
            }
        }

        bool isValidOverlayFile(FileInfo file, out string retErrorInfo)
        {
            retErrorInfo = null;
            // Any path containing ".style", in a folder or a file name, is accepted without being
            // parsed.
            if (file.FullName.Contains(".style"))
            {
                return true;
            }

            try
            {
                // Parsing all overlays is the test: no reader, zero overlays or any exception each
                // return false with a German message in retErrorInfo.
                IOverlayReader or = OverlayReaderFactory.createOverlayReader("file://" 
                    + file.FullName, null);

                if (or != null)
                {
                    /* read overlays from file */                
                    VectorNS<AOverlay> list = OverlayReaderUtil.getAllOverlaysFromReader(new IOverlayReader[] { or }, null);

                     if (list.size() > 0)
                     {
                         return true;
                     }
                     else
                     {
                         retErrorInfo = "Kein overlay gefunden!";
                         return false;
                     }
                }
                else
                {
                    retErrorInfo = "Unbekanntes Overlay File!";
                    return false;
                }
            }
            catch (Exception e)
            {
                retErrorInfo = "Fehler aufgetreten \"" + e.Message + "\"";
                return false;
            }
        }

        static bool isIgnoredFile(string fileName)
        {
            // Case-insensitive, so "Config.INI" is also ignored and is never validated or copied.
            if (fileName.ToLower() == "config.ini")
            {
                return true;
            }

            return false;
        }

        private List<MonitoredFileChange> CheckFolders()
        {
            List<MonitoredFileChange> changedFiles = new List<MonitoredFileChange>();

            // First collects the candidates from all folders, then validates and copies them in
            // one pass.
            foreach (DirectoryInfo dir in mDirectories)
            {
                CheckFolder(dir, changedFiles);
            }


            // Verify that detected overlays are valid. copy changed ones to destinatin dir if so.
            string errorInfo;
            {
                List<MonitoredFileChange> validChangedFiles;
                if (changedFiles.Count > 0)
                {
                    validChangedFiles = new List<MonitoredFileChange>();

                    System.Threading.Thread.Sleep(500); // Avoid exception while opening file due the writing is not finished

                    foreach (MonitoredFileChange mfc in changedFiles)
                    {
                        if (!isIgnoredFile(mfc.NewFile.Name))
                        {
                            if (isValidOverlayFile(mfc.NewFile, out errorInfo))
                            {
                                try
                                {
                                    // Overwrites the destination with the source; the copy then
                                    // has a write time no older than the source, so the file is
                                    // not detected again.
                                    File.Copy(mfc.NewFile.FullName, mfc.OldFile.FullName, true);
                                }
                                catch (Exception e)
                                {
                                    // not copied: reported, and found again at the next check
                                    OnError("Fehler aufgetreten \"" + e.Message + "\" in Datei \"" + Path.GetFileName(mfc.NewFile.FullName) + "\"!");
                                    continue;
                                }
                                // A fresh FileInfo, so the listener sees the copied file's
                                // attributes rather than those read before the copy.
                                mfc.OldFile = new FileInfo(mfc.OldFile.FullName);
                                validChangedFiles.Add(mfc);
                            }
                            else
                            {
                                // Invalid files are not copied, so they are detected and reported
                                // again on every check until they are fixed or removed.
                                OnError(errorInfo + " in Datei \"" + Path.GetFileName(mfc.NewFile.FullName) + "\"!");
                            }
                        }
                    }
                    
                    if (validChangedFiles.Count > 0)
                    {
                        OnInfo(validChangedFiles.Count + " neue/geänderte Dateien gefunden.");
                        if (NewOrChangedFilesDetected != null)
                        {
                            NewOrChangedFilesDetected(validChangedFiles);
                        }
                    }
                }
                
                // Returns every detected candidate, including ignored, invalid and failed ones,
                // not only those copied.
                return changedFiles;
            }
        }

        private void CheckFolder(DirectoryInfo dir, List<MonitoredFileChange> changedFiles)
        {
            // Only files directly in the folder; subfolders are not scanned.
            string[] files = Directory.GetFiles(dir.FullName);

            foreach (string file in files)
            {
                FileInfo fi = new FileInfo(file);

                // The getter is called for each file, so a changed destination takes effect within
                // the current scan.
                string copyPath = Path.Combine(mDestinationDirectoryGetter().FullName, Path.GetFileName(file));
                FileInfo fc = new FileInfo(copyPath);

                // A file counts as changed when there is no copy or the source's UTC write time is
                // later: a source written at 10:05 with a copy from 10:00 is changed, while equal
                // times are not.
                if (!fc.Exists || fc.LastWriteTimeUtc < fi.LastWriteTimeUtc)
                {
                    changedFiles.Add(new MonitoredFileChange { OldFile = fc, NewFile = fi });
                }
            }
        }

        private void OnError(string error)
        {
            if (ProgressListener != null)
            {
                ProgressListener.OnError(error);
            }
        }

        private void OnInfo(string info)
        {
            if (ProgressListener != null)
            {
                ProgressListener.OnInfo(info);
            }
        }

        #region singelton
        public static MonitorDirectoryManager Instance = new MonitorDirectoryManager();
        #endregion

        /// <summary>
        /// Pairs a source file (NewFile) with the path of its destination copy (OldFile), which may
        /// not exist yet.
        /// </summary>
        public class MonitoredFileChange
        {
            public FileInfo OldFile { get; set; }
            public FileInfo NewFile { get; set; }
        }
    }
}

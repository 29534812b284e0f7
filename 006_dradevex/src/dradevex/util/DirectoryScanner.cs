/*
 * Polls directories for files and hands each new, unlocked file to a callback. Each
 * DirectoryScannerEntry scans one directory with an optional pattern and, if asked, remembers
 * processed files in a FileHash. The single DirectoryScanner runs all entries on one background
 * thread every 300 ms. A scan pass stops at the first file that is locked or that the callback
 * declines, so later files wait for a later pass. An entry whose scan throws is reported through
 * ErrorEvent and removed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using System.Threading;


using System.Collections;

namespace dradevex.util
{
    public class DirectoryScannerEntry
    {

        /// <summary>
        /// Return true once the file is handled. Returning false ends this pass and leaves the file
        /// unrecorded, so it is offered again on the next pass.
        /// </summary>
        public delegate bool NewFileFound(FileInfo file);

        String mDir;
        String mFilter;
        NewFileFound mFileFound;
        /// <summary>
        /// Null unless tracking was requested; when present, files already handled are skipped.
        /// </summary>
        FileHash mFileHash;

        public DirectoryScannerEntry(String dir, String filter, NewFileFound file_found, bool ignrore_already_processed_files)
        {
            mDir = dir;
            mFilter = filter;
            mFileFound = file_found;

            if (ignrore_already_processed_files)
            {
                mFileHash = new FileHash();
            }
        }

        public void run()
        {

            DirectoryInfo directory_info = new DirectoryInfo(mDir);

            FileInfo[] files = null;

            if (mFilter != null)
            {
                // The filter is a GetFiles search pattern such as "*.xml".
                files = directory_info.GetFiles(mFilter);
            }
            else
            {
                files = directory_info.GetFiles();
            }

            if (mFileHash != null)
            {
                //is the directory empty?
                if (files.Length == 0)
                {
                    // The history is dropped once the directory is empty, so a later file with a
                    // remembered path and write time is handled again.
                    mFileHash.clear();
                }
            }


            foreach (FileInfo file_info in files)
            {

                //is this file already processed?
                if (mFileHash != null && mFileHash.contains(file_info.FullName))
                {
                    continue;
                }

                try
                {
                    //is the file currently still used by other process?

                    FileStream fs = File.Open(file_info.FullName, FileMode.Append);

                    if (fs == null)
                    {
                        return;
                    }

                    fs.Close();
                }
                catch (Exception)
                {
                    //its unlocky used by another process
                    return;
                }

                if (!mFileFound(file_info))
                {
                    return; //can't process the file now, try it later
                }
                else if (mFileHash != null)
                {
                    mFileHash.addFile(file_info.FullName);
                }
            }
        }
    }



    public class DirectoryScanner
    {
        /// <summary>
        /// A single instance, created on the first call to me().
        /// </summary>
        static DirectoryScanner mInst;

        public delegate void DelError(DirectoryScanner scanner, DirectoryScannerEntry entry, Exception e);

        ArrayList mScannerEntries;
        int mScanIntervall = 300;

        public event DelError ErrorEvent;

        Thread mThread;
        bool mRunning = false;

        //constructor
        private DirectoryScanner()
        {
            mScannerEntries = new ArrayList();
        }

        public static DirectoryScanner me()
        {
            if (mInst == null)
            {
                mInst = new DirectoryScanner();
            }

            return mInst;
        }


        public virtual void onError(DirectoryScanner scanner, DirectoryScannerEntry entry, Exception e)
        {
            if (ErrorEvent != null) ErrorEvent(scanner, entry, e);
        }

        /// <summary>
        /// A second call to start does nothing while the thread exists.
        /// </summary>
        public void start()
        {
            if (mThread != null) return;

            mRunning = true;
            mThread = new Thread(run);
            mThread.Start();
        }

        public void stop()
        {
            if (mThread == null) return;

            mRunning = false;
            // The loop checks mRunning only between passes, so Join can wait for the current pass
            // plus up to one 300 ms sleep.
            mThread.Join();
        }

        public void addEntry(DirectoryScannerEntry entry)
        {
            mScannerEntries.Add(entry);
        }

        private void run()
        {

            while (mRunning)
            {
                for (int i = 0; i < mScannerEntries.Count;i++ )
                {
                    try
                    {
                        ((DirectoryScannerEntry)mScannerEntries[i]).run();
                    }
                    catch (Exception e)
                    {
                        // An exception escaping an entry, such as its directory no longer
                        // existing, is reported and the entry is dropped so it is not retried.
                        onError(this, (DirectoryScannerEntry)mScannerEntries[i],e);
                        mScannerEntries.Remove(mScannerEntries[i]);
                    }
                }
                

                Thread.Sleep(mScanIntervall);
            }
        }
       
    
    }
}

/*
 * Base class for file access back ends that download remote files into memory, a stream or a temp
 * file; subclasses supply those three operations. On top of them it lazily builds and caches the
 * point list from /poi.xml, the package info from navbr.info and a caching item browser. The
 * constructor rejects a URL whose absolute path is empty and keeps the directory part of the
 * extended URL as the relative path.
 */
using System;
using System.IO;

using valderen.device;
using on.util;

namespace valderen.fileaccess
{
    public abstract class FileAccess : IFileAccess
    {
        public FileAccess(Uri url, string extended_url)
        {
            if (valderen.Utils.isEmpty(url.AbsolutePath))
            {
                throw new Exception("Given path is empty!");
            }

			mUrl = url;                
            // Keeps only the folder part of the extended URL; for example, "maps/area/file.txt"
            // keeps maps/area, and a null extended URL gives null.
            mRelativePath = Path.GetDirectoryName(extended_url);
        }

        private TrackPoint[] mPois;
        /// <summary>
        /// Returns null until loadPois has run; each call to loadPois downloads the file again and
        /// replaces the array.
        /// </summary>
        public TrackPoint[] listPois()
        {
            return mPois;
        }

        public void loadPois()
        {
            Log.logDebugMe("3434 ");
            this.mPois = TrackPointFile.loadFile(new MemoryInputStream(downloadFileToMemory("/poi.xml")), true);
        }

		ItemBrowser mItemBrowser;
		public ItemBrowser createItemBrowser()
		{
			if (mItemBrowser == null)
				mItemBrowser = new FileAccessFileCacheProxy(this);
			return mItemBrowser;
		}

		Navbr_package mNbrp;

		public Navbr_package getNbrp()
		{
			// The file is downloaded and parsed only on the first call; later calls reuse the same
			// package.
			if (mNbrp == null)
			{
				string tmpfilename = downloadFileToTempfile("navbr.info");
				mNbrp = new Navbr_package(tmpfilename);
			}
			return mNbrp;
		}

		public void cleanUp()
		{

		}

		public string getRelativePath()
		{
			return mRelativePath;
		}

		public override string ToString()
		{
			return "FileAccess " + mRelativePath;
		}

		public abstract MemoryInputStream downloadFileToMemory(string remoteFile);

		public abstract Stream downloadFileToStream(string remoteFile);
		
		public abstract string downloadFileToTempfile(string remoteFile);

        
      
		string mRelativePath;
        protected Uri mUrl;

        public Uri getUrl()
        {
            return mUrl;
        }
    }
}

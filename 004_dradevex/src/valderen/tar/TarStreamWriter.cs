/*
 * Writes a directory tree as a tar archive into a stream supplied by the caller, using
 * SharpZipLib. writeDirectory walks the tree recursively and stores each file with a path relative
 * to the root, raising Progress as it goes. estimateContentSize predicts the archive size
 * beforehand. Dispose finishes the archive but leaves the destination stream open.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Tar;

namespace valderen.tar
{
    public class TarStreamWriter : IDisposable
    {
        Stream DestinationStream;
        TarOutputStream writer;

        public TarStreamWriter(Stream destinationStream)
        {
            DestinationStream = destinationStream;
            // Block factor 1 and UTF-8 entry names. IsStreamOwner = false keeps the caller's
            // stream open after this writer is closed.
            writer = new TarOutputStream(destinationStream, 1, System.Text.Encoding.UTF8) { IsStreamOwner = false };
        }

        public static void estimateContentSize(string directory, ref Int64 size, ref Int64 filecount)
        {
            string[] files = Directory.GetFiles(directory);
            foreach (string fe in files)
            {
                FileInfo fi = new FileInfo(fe);
                // Each file adds a 512-byte header plus its data rounded up to 512. For 1000 bytes
                // the fill is 24, giving 1536. For 1024 bytes the fill is 512 and is skipped.
                // Nothing is added for the directories themselves or for the archive's closing
                // blocks.
                size = size + 512L;
                size = size + fi.Length;
                Int64 fill = 512L - fi.Length % 512L;
                if (fill < 512L)
                {
                    size = size + fill;
                }
                filecount = filecount + 1;
            }
            string[] directories = Directory.GetDirectories(directory);
            foreach (string d in directories)
            {
                estimateContentSize(d, ref size, ref filecount);
            }
        }

        public void writeDirectory(string directory)
        {
            int rootLen = directory.Length;
            // The +1 skips the separator after the root. For root "C:\data" (length 7),
            // "C:\data\sub\a.txt" becomes "sub\a.txt". The root is therefore expected without a
            // trailing separator.
            writeDirectory(directory, rootLen + 1);
        }

        public delegate void DelProgressInfo(string folder, string filename);
        public event DelProgressInfo Progress;

        private void writeDirectory(string directory, int rootLen)
        {
            if(Progress != null)
            {
                Progress(directory, null);
            }
            // ALLE UNTERORDNER LOSFEUERN RECURSIVE
            string[] subdirectoryEntries = Directory.GetDirectories(directory);
            // Subdirectories are archived before this directory's own files, so deeper entries
            // come first in the tar.
            foreach (string subdirectory in subdirectoryEntries)
            {
                writeDirectory(subdirectory, rootLen);
            }
            // ALLE DATEIEN ARCHIVIEREN
            string[] files = Directory.GetFiles(directory);
            foreach (string fe in files)
            {
                string localName = fe.Substring(rootLen);
                writeFile(fe, localName);
                if (Progress != null)
                {
                    Progress(directory, localName);
                }
            }
        }

        private void writeFile(string filename, string localName)
        {
            using (var inputStream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                TarEntry entry = TarEntry.CreateTarEntry(localName.Replace('\\', '/'));
                // The size must be set before PutNextEntry, because the tar header stores it ahead
                // of the data.
                entry.Size = inputStream.Length;
                writer.PutNextEntry(entry);
                inputStream.CopyTo(writer);
                writer.CloseEntry();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Closing the tar stream finishes the archive. The destination stays open because the
            // writer does not own it.
            writer.Close();
            writer.Dispose();
        }

        #endregion
    }
}

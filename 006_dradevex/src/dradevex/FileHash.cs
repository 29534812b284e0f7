/*
 * Remembers which files were already handled, keyed by path plus last write time, so a file counts
 * as new again once its timestamp changes. Errors while reading the timestamp are printed and
 * treated as not contained.
 */
using System;
using System.Collections;
using System.IO;

namespace dradevex
{
    class FileHash
    {

        Hashtable mEntries = new Hashtable();

        public static String getFileHash(String file)
        {
            // The key is, for example, "C:\in\a.txt" followed by its write time as text, so
            // rewriting the file produces a different key.
            String ret = file + File.GetLastWriteTime(file).ToString();
            return ret;
        }

        public void addFile(String file_name)
        {
            try
            {
                String hash = getFileHash(file_name);
                mEntries[hash] = true;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e);
            }
        }

        public void clear()
        {
            mEntries.Clear();
        }

        public bool contains(String file)
        {

            try
            {
                String hash = getFileHash(file);
                return mEntries.Contains(hash);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e);
            }

            return false;
        }

    }
}

/*
 * Loads a tab-separated code table from the application base directory into a hashtable that maps
 * column 0 to column 2, and answers lookups from it; me() creates one shared instance on first
 * use.
 */
using System;
using System.Collections;
using System.IO;

namespace dradevex
{
    // http://download.geonames.org/export/dump/
    public class GeonamesCoderesolver
    {

        private static GeonamesCoderesolver mInstance;
        private Hashtable mCodesHash = new Hashtable();

        public GeonamesCoderesolver()
        {
            String file = "Geonames_admin1CodesASCII.txt";
            String fullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
            // A missing file makes the constructor throw, so me() throws as well and leaves no
            // instance behind.
            using (StreamReader sr = new StreamReader(fullPath))
            {
                while (true)
                {
                    String read = sr.ReadLine();
                    if (read == null) break;
                    String[] a = read.Split('\t');
                    if (a.Length >= 3)
                    {
                        String key = a[0].Trim();
                        String value = a[2].Trim();
                        // The first line for a key wins and later duplicates are skipped; lines
                        // with fewer than three columns are ignored.
                        if (mCodesHash[key] == null)
                            mCodesHash.Add(key, value);
                    }

                }
            }
        }

        public String resolve(String code)
        {
            if (mCodesHash[code] != null)
                return (string)mCodesHash[code];
            return "";
        }

        public static GeonamesCoderesolver me()
        {
            if (mInstance == null)
                mInstance = new GeonamesCoderesolver();
            return mInstance;
        }

    }
}

/*
 * Loads a map from zip file names to download folders, read from Hgt3FileIndex.txt in the install
 * folder when the shared instance Me is built. Each line "name;folder" adds a lowercased, trimmed
 * key, and lines with another field count are skipped. Any exception, including a duplicate key
 * from Dictionary.Add, is logged and ends loading, keeping the entries read so far.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace dradevex.CheckedTasks
{
    class Hgt3FileIndex
    {
        public static Hgt3FileIndex Me = new Hgt3FileIndex(); //singelton

        public Hgt3FileIndex()
        {
            string iniFile = Path.Combine(ApemapDirectories.Pc.Install.Dir, "Hgt3FileIndex.txt");

            try
            {
                using (StreamReader reader = new StreamReader(iniFile))
                {
                    while (true)
                    {
                        string line = reader.ReadLine();

                        if (line == null)
                        {
                            break;
                        }

                        string[] vals = line.Split(';');

                        if (vals.Length == 2)
                        {
                            string key = vals[0].Trim().ToLower();
                            string value = vals[1].Trim();

                            Entries.Add(key, value);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.logErrorNoUi(e.ToString());
            }
        }

        Dictionary<string, string> Entries = new Dictionary<string, string>();

        /// <summary>
        /// Appends ".zip" when missing and looks the name up in lowercase, e.g. "abc" → "abc.zip".
        /// Returns null when there is no entry.
        /// </summary>
        public string getDownloadFolder(string file)
        {
            if(!file.EndsWith(".zip"))
            {
                file += ".zip";
            }

            string result = null;

            if(Entries.TryGetValue(file.Trim().ToLower(),out result))
            {
                return result;
            }

            return null;
        }

    }
}

using System;
using System.Collections.Generic;
using System.IO;

namespace Gui.Wizard
{
    /// <summary>
    /// The wizard's documents and texts: the .rtf files in the folder "rtf" beside the program,
    /// and the texts (key=value lines) of its file strings.txt.
    /// </summary>
    public class RtfDocuments
    {
        private static RtfDocuments mInstance;
        private readonly string mFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "rtf");
        private readonly Dictionary<string, string> mStrings = new Dictionary<string, string>();

        private RtfDocuments()
        {
            string file = Path.Combine(mFolder, "strings.txt");
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int i = line.IndexOf('=');
                    if (i > 0)
                    {
                        mStrings[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
                    }
                }
            }
        }

        public static RtfDocuments me()
        {
            if (mInstance == null)
            {
                mInstance = new RtfDocuments();
            }
            return mInstance;
        }

        /// <summary>
        /// The path of the document with that name.
        /// </summary>
        public string getRtf(string name)
        {
            string file = Path.Combine(mFolder, name);
            if (!File.Exists(file))
            {
                throw new FileNotFoundException("Dokument nicht gefunden: " + name, file);
            }
            return file;
        }

        /// <summary>
        /// The text for that key; the key itself where there is none.
        /// </summary>
        public static string getLocalString(string key)
        {
            string text;
            return me().mStrings.TryGetValue(key, out text) ? text : key;
        }
    }
}

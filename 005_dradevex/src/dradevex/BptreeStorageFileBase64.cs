/*
 * Records are buffered in memory as text lines until Dispose. Dispose then writes the file: each
 * property as a key=value line, a separator line and the buffered records. Nothing reaches the
 * file before Dispose, and setContentInfo can run only once, because adding an existing key to the
 * dictionary throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace dradevex
{
    public class BptreeStorageFileBase64 : IBptreeStorage
    {
        public const string PropertySeparator = "----------";

        private string fileName;

        public Dictionary<String, String> Properties
        {
            get;
            private set;
        }

        public BptreeStorageFileBase64(String file)
        {
            fileName = file;
            Properties = new Dictionary<string, string>();
        }

        /// <summary>
        /// Holds the record lines until Dispose writes them after the properties.
        /// </summary>
        StringWriter sw = new StringWriter();

        /// <summary>
        /// The event sees each record first. The line is then key + "/" + Base64 of the data, with
        /// slashes in the key turned into spaces so the first "/" separates key from data. For
        /// example, key "a/b" with bytes 1, 2, 3 gives "a b/AQID".
        /// </summary>
        public virtual void addRecord(string key, byte[] data)
        {
            if (this.PraeProcessRecordEven != null)
            {
                PraeProcessRecordEven(key, data);
            }

            sw.WriteLine(key.Replace("/", " ") + "/" + Convert.ToBase64String(data));
        }

        #region IBptreeStorage Members

        public void setContentInfo(string contentid, int remoteKeynr)
        {
            // Throws ArgumentException if these keys already exist, e.g. on a second call.
            this.Properties.Add("mode", "4");
            this.Properties.Add("contentid", contentid);
            this.Properties.Add("remotekeynr", remoteKeynr.ToString());
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Creates or overwrites the file; properties are written in the dictionary's enumeration
        /// order.
        /// </summary>
        public void Dispose()
        {
            using (StreamWriter sw = new StreamWriter(fileName))
            {
                foreach (var val in Properties)
                {
                    sw.WriteLine(val.Key + "=" + val.Value);
                }
                sw.WriteLine(PropertySeparator);
                sw.Write(this.sw.ToString());
            }
        }

        public event BptreeDatabase.DelPraeprocessRecord PraeProcessRecordEven;
        #endregion
    }
}

/*
 * Reads a text file one line at a time and passes each line to a subclass parser. It returns the
 * resulting locations one by one until the file ends.
 */
using System;
using System.IO;

namespace dradevex
{
    /// <summary>
    /// This class allows to iterate NamedLocations stored in files similar to the content of the this image
    /// http://www.geonames.org/files/wiki/adminCode.png
    /// </summary>
    public abstract class NamedLocationProviderLineBased
    {
        public NamedLocationProviderLineBased(string file)
        {
            mFileName = file;
            reset();
        }

        private void reset()
        {
            // Closing any open reader first lets this reopen the file from its start without
            // keeping the old handle open.
            Dispose();
            mReader = new StreamReader(mFileName);
        }

        public INamedLocation moveNext()
        {
            string newLine = null;
            while (true)
            {
                newLine = mReader.ReadLine();
                if (newLine == null) return null;

                try
                {
                    return string2namedlocation(newLine);
                }
                catch (Exception e)
                {
                    // A line the parser rejects is written to the console and skipped, and the
                    // loop moves on to the next line.
                    Console.WriteLine("ERROR: " + newLine + e);
                }
            }
        }

        public void Dispose()
        {
            // Nulling the reader makes a second Dispose do nothing. moveNext needs a live reader,
            // so it must not be called after Dispose.
            if (mReader != null)
            {
                mReader.Close();
                mReader = null;
            }
        }
        
        protected abstract INamedLocation string2namedlocation(string str);

        protected string          mFileName;
        protected StreamReader    mReader;
    }
}

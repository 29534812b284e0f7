using System;
using java.lang;

namespace java.io
{
    /// <summary> Signals that an I/O exception has occurred.</summary>
    /// <summary> An exception of this class or of its subclasses is thrown by an object which implements the java.io.DataOutput interface when it encounters errors while writing data.</summary>
	/// <since>JDK1.0, CLDC1.0</since>
    public class IOException : System.Exception  // java.lang.Exception
    {
        /// <summary>
        /// Constructs an IOException with the specified detail message.  A
        /// detail message is a String that describes this particular
        /// exception.
        /// </summary>
        /// <param name="message">the String containing a detail message</param>
        public IOException(string message)
            : base(message)
        {

        }
        public IOException()
        {
        }
    }
}

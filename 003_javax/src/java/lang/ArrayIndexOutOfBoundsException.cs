/*
 * Java-named exception derived directly from System.Exception, with an empty message, a given
 * message, or a message built from an index.
 */
using System;

namespace java.lang
{
    public class ArrayIndexOutOfBoundsException : System.Exception
    {
        // Constructors --------------------------------------------------

        public ArrayIndexOutOfBoundsException()
            : base()
        {
        }

        /// <summary>
        /// An index of 5 gives the message "Index: 5".
        /// </summary>
        public ArrayIndexOutOfBoundsException(int idx)
            : base("Index: " + idx)
        {
        }

        public ArrayIndexOutOfBoundsException(string msg)
            : base(msg)
        {
        }
    }
}

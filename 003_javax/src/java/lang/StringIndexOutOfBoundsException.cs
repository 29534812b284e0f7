/*
 * Supplies the string index exception, carrying either a caller's message or one built from the
 * offending index.
 */
using System;

namespace java.lang
{
    public class StringIndexOutOfBoundsException : IndexOutOfBoundsException
    {

        public StringIndexOutOfBoundsException(string message)
            : base(message)
        {

        }

        /// <summary>
        /// Builds the message from the index, so an index of 7 gives "Index: 7".
        /// </summary>
        public StringIndexOutOfBoundsException(int idx)
            : base("Index: " + idx)
        {

        }
    }
}

/*
 * Java-named null-pointer exception built on RuntimeException, with or without a message.
 */
using System;

namespace java.lang
{
    public class NullPointerException : RuntimeException
    {
        public NullPointerException(String message)
            : base(message)
        { }
        public NullPointerException() : base()
        { }
    }
}

/*
 * Exception that carries only a message, passed straight to the base Exception.
 */
using System;

namespace dradevex
{
    class AbortAtOnceException : Exception
    {
        public AbortAtOnceException(string str) : base(str)
        {

        }
    }
}

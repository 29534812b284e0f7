/*
 * Java-style unchecked exception with an optional message, built on System.Exception.
 */
using System;

namespace java.lang
{
    public class RuntimeException : System.Exception
    {
        public RuntimeException(String message)
            : base(message)
        {}
        public RuntimeException(){}
    }
}

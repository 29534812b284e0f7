using System;

namespace java.lang
{
    public class RuntimeException : System.Exception
    {
        public RuntimeException(String p0)
            : base(p0)
        {}
        public RuntimeException(){}
    }
}

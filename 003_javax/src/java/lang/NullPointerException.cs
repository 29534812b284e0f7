using System;

namespace java.lang
{
    public class NullPointerException : RuntimeException
    {
        public NullPointerException(String p0)
            : base(p0)
        { }
        public NullPointerException() : base()
        { }
    }
}

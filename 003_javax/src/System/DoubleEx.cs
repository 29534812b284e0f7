/*
 * Extension method that makes Java-style doubleValue() calls on a double return the value
 * unchanged.
 */
using java.io;
using java.lang;

namespace System
{
    public static class DoubleEx
    {
        public static double doubleValue(this double val)
        {
            return val;
        }
    }
}

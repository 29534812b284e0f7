/*
 * Extension method that makes Java-style floatValue() calls on a float return the value unchanged.
 */
using java.io;
using java.lang;
using java.util;


namespace System
{
    public static class FloatEx
    {
        public static float floatValue(this float fl)
        {
            return fl;
        }
    }
}

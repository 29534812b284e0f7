/*
 * Lets Java-style intValue calls on an int compile, returning the same value.
 */
namespace System
{
    public static class IntegerEx
    {
        public static int intValue(this int i)
        {
            return i;
        }
    }
}

/*
 * Adds booleanValue() to bool, returning the same value unchanged.
 */
namespace System
{
    public static class BoolEx
    {
        public static bool booleanValue(this bool b)
        {
            return b;
        }
    }
}

/*
 * Static helpers that perform explicit casts from uint to int and from int to byte.
 */
namespace System
{
    public class NumberHelper
    {
        public static int uint2int(uint value)
        {
            return (int) value;
        }

        public static byte castToByte(int val)
        {
            return (byte) val;
        }
    }
}

/*
 * Java Integer helpers built on .NET conversions: parsing throws FormatException for non-numeric
 * text and OverflowException outside int range, while a null string gives 0 under Convert.ToInt32.
 */
using System;

namespace java.lang
{
    public class IntegerJava
    {

        public const int MaxValue = 0x7fffffff;
        public const int MinValue = unchecked((int)0x80000000);

        public static int valueOf(string str) { return Convert.ToInt32(str); }
        public static int parseInt(string str) { return Convert.ToInt32(str); }
        public static int parseInt(string str, int radix) { return Convert.ToInt32(str,radix); }
        /// <summary>
        /// Negative values print their two's-complement bits, e.g. -1 gives "ffffffff".
        /// </summary>
        public static string toHexString(int i) { return i.ToString("x"); }
        public static string toBinaryString(int i) { return Convert.ToString(i, 2); }
        public static String ToString(int i){
            return "" + i;
        }
        public static String ToString(int i, int radix)
        {
          // Convert accepts only radix 2, 8, 10 or 16; any other throws ArgumentException.
          return Convert.ToString(i, radix);
        }
    }
}

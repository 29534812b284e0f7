/*
 * Boxes a 64-bit value so it can be compared and hashed as an object, and adds static parse and
 * format helpers.
 */
using System;

namespace java.lang
{
    public class Long
    {
        public const long MinValue = -9223372036854775808L;
        public const long MaxValue = 9223372036854775807L;
        private long mValue;

        /// <summary>
        /// The implicit conversion lets a plain long go wherever a Long is expected, and it
        /// allocates a new box each time.
        /// </summary>
        public static implicit operator Long(long val)
        {
            return new Long(val);
        }

        public Long(long l)
        {
            mValue = l;
        }

        public override int GetHashCode()
        {
            return mValue.GetHashCode();
        }

        /// <summary>
        /// Equal to another Long or to a boxed long that holds the same value. Anything else,
        /// including null, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Long)
            {
                return ((Long)obj).mValue.Equals(mValue);
            }
            else
            {
                return obj is long && mValue == (long)obj;
            }
        }

        public static long parseLong(string v)
        {
            // Convert.ToInt64 throws FormatException or OverflowException on bad text, and returns
            // 0 for a null string.
            return Convert.ToInt64(v);
        }

        public static string ToString(long v)
        {
            return v.ToString();
        }

        public static long valueOf(string v)
        {
            return parseLong(v);
        }

    }
}

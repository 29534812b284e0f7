/*
 * Extension methods that give any object Java-style getClass and hashCode; strings get a
 * polynomial hash built from their characters, and other objects fall back to GetHashCode.
 */
using System;

namespace System
{
    public static class ObjectEx
    {
        public static Type getClass(this object o)
        {
            return o.GetType();
        }

        public static int hashCode(this object o)
        {
            if (o is string)
            {
                string s = (string)o;
                int n = s.Length;
                int hashCode = 0;
                int strOffset = 0;
                for (int i = 0; i < n; ++i)
                {
                    // Each char is narrowed to sbyte, so only its low 8 bits count, read as
                    // signed; for example "ab" gives 31*97+98 = 3105.
                    hashCode = 31 * hashCode + ((sbyte)s[strOffset++]);
                }
                return hashCode;

            }
            else
            {
                return o.GetHashCode();
            }
        }

    }
}

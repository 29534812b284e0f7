/*
 * Parses decimal text into a short, throwing on bad or overflowing input.
 */
using System;

namespace java.lang {
    public class ShortJava {
        public static short parseShort(string val) {
            return Convert.ToInt16 (val);
        }
    }
}

/*
 * Maps Java encoding names to .NET Encoding objects and supplies a default ISO-8859-1 encoding
 * that is created lazily.
 */
using System;
using System.Text;

namespace System.impl
{
    internal class EncodingHelper
    {
        private static Encoding defaultEncoding;

        public static Encoding Default
        {
            get
            {
                // The encoding is created on the first read and then reused for every later read.
                if (defaultEncoding == null)
                {
                    defaultEncoding = Encoding.GetEncoding("iso-8859-1");
                }
                return defaultEncoding;
            }
        }

        /// <summary>
        /// check out http://java.sun.com/j2se/1.4.2/docs/guide/intl/encoding.doc.html for a list of supported Java encodings
        /// </summary>
        public static Encoding javaToEncoding(String encoding_str)
        {
            if (StringEx.equals(encoding_str, "ISO8859_1") || StringEx.equals(encoding_str, "ISO-8859-1"))
            {
                return Encoding.GetEncoding("iso-8859-1");
            }


            // Lower-casing and removing hyphens lets "UTF-8", "utf-8" and "UTF8" all match; the
            // encoder it returns writes no byte order mark.
            if (StringEx.equals(StringEx.toLowerCase(encoding_str).Replace("-", ""),  "utf8"))
            {
                return new UTF8Encoding(false);
            }


            // Any other name ends here, including other spellings of Latin-1 such as "latin1".
            throw new Exception("Unkown encoding: \"" + encoding_str + "\"!");
        }
    }
}

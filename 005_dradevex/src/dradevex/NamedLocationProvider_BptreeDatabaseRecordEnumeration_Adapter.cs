/*
 * Presents a named-place provider as a record enumeration. Each place is rebuilt as a new
 * NamedLocation with coordinate, name and description. By default, name and description are
 * reduced to ASCII letters, digits, parentheses and spaces.
 */
using System;
using System.Text;

namespace dradevex
{
    public class NamedLocationProvider_BptreeDatabaseRecordEnumeration_Adapter : IBptreeDatabaseRecordEnumeration
    {
        private INamedLocationProvider mProvider;

        private bool mRemoveUmlaute;

        public NamedLocationProvider_BptreeDatabaseRecordEnumeration_Adapter(INamedLocationProvider prov,bool removeUmlaute)
        {
            mProvider = prov;
            mRemoveUmlaute = removeUmlaute;
        }

        /// <summary>
        /// The single-argument form always removes umlauts.
        /// </summary>
        public NamedLocationProvider_BptreeDatabaseRecordEnumeration_Adapter(INamedLocationProvider prov)
            : this(prov,true)
        {
        }

        /// <summary>
        /// German umlauts lose their dots and ß becomes s; any other character, including
        /// punctuation and accented letters, becomes a space.
        /// </summary>
        private static char translateChar(char ch)
        {
            if ('A' <= ch && ch <= 'Z') return ch;
            if ('a' <= ch && ch <= 'z') return ch;
            if ('0' <= ch && ch <= '9') return ch;
            if (ch == '(') return ch;
            if (ch == ')') return ch;
            if (ch == 'ß') return 's';
            if (ch == 'Ä') return 'A';
            if (ch == 'ä') return 'a';
            if (ch == 'Ö') return 'O';
            if (ch == 'ö') return 'o';
            if (ch == 'Ü') return 'U';
            if (ch == 'ü') return 'u';
            return ' '; // replace with spaces....
        }

        private static String replaceInvalidChars(String str)
        {
            StringBuilder sb = new StringBuilder();
            int n = str.Length;
            for (int i = 0; i < n; i++)
                sb.Append(translateChar(str[i]));
            // Trim drops only the outer spaces and inner runs stay, e.g. "Köln-Süd" gives "Koln
            // Sud" and "Café" gives "Caf".
            return sb.ToString().Trim();
        }


        #region IBptreeDatabaseRecordEnumeration Members

        public IBptreeDatabaseRecord moveNext()
        {
            INamedLocation loc = mProvider.moveNext();
            // Returns null once the provider is exhausted, which ends the enumeration.
            if (loc == null) return null;
            String name = loc.getName();
            String desc = loc.getDescription();
            if (mRemoveUmlaute == true)
            {   // remove not visible chasrs ...
                name = replaceInvalidChars(name);
                desc = replaceInvalidChars(desc);
            }
            // Type, info URL and country code are not carried into the new record.
            return new NamedLocation(loc.getCoordinate(), name, desc);
        }

        public void reset()
        {
            mProvider.reset();
        }

        #endregion

        public NamedLocationProviderProperties getProperties()
        {
            return mProvider.getProperties();
        }
    }
}

/*
 * Mutable place record with public fields, used both as a provider item and as a keyed record. Its
 * key is the name, and its bytes are the ASCII text "lat;lon", the same form the sqlite provider
 * parses after Base64 decoding.
 */
using System;
using System.Text;

namespace dradevex
{
    public class NamedLocation : INamedLocation
    {
        public Coordinate mLocation;
        public String mName;
        public String mDescription;
        public String mCountryCode;
        /// <summary>
        /// Stays Undefined unless the four-argument constructor or a caller sets it.
        /// </summary>
        public LocationType mLocationType = LocationType.Undefined;
        public Object mTag;

        // Homepage oder sonstwas
        public String mInfoUrl;

        public NamedLocation()
        {
        }

        public NamedLocation(Coordinate pos, String name, String desc)
        {
            mLocation = pos;
            mName = name;
            mDescription = desc;
        }

        public NamedLocation(Coordinate pos, String name, String desc, LocationType loc_type)
        {
            mLocation = pos;
            mName = name;
            mDescription = desc;
            mLocationType = loc_type;
        }

        #region INamedLocation Members

        public Coordinate getCoordinate()
        {
            return mLocation;
        }

        public String getName()
        {
            return mName;
        }

        public String getDescription()
        {
            return mDescription;
        }

        public LocationType getLocationType()
        {
            return mLocationType;
        }

        public string getCountryCode() {
            return mCountryCode;
        }

        public string getInfoUrl()
        {
            return mInfoUrl;
        }
        #endregion

        /// <summary>
        /// Concatenates name, " / ", description, the coordinate's text and the type name; a null
        /// field adds nothing.
        /// </summary>
        public override String ToString()
        {
            return mName + ' ' + '/' + ' ' + mDescription + ' ' + mLocation + ' ' + getLocationType();
        }

        #region IBptreeDatabaseRecord Members

        public string getKey()
        {
            return getName();
        }

        public byte[] getBytes()
        {
            Coordinate pos = getCoordinate();
            // Joins latitude and longitude with ';'; ASCII encoding turns any non-ASCII character
            // into '?'.
            String data = ConvertEx.ToString(pos.getLatitude()) + ";" + ConvertEx.ToString(pos.getLongitude());
            return mAscii.GetBytes(data.ToCharArray());
        }

        /// <summary>
        /// Shared encoder; a static field is initialised before any instance method runs, so its
        /// position below getBytes doesn't matter.
        /// </summary>
        private static System.Text.ASCIIEncoding mAscii = new System.Text.ASCIIEncoding();

        #endregion
    }
}

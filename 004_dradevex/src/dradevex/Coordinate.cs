/*
 * Holds a latitude/longitude pair and an optional altitude. The values come either as doubles or
 * as "degrees:minutes:seconds" text. Number-to-text and text-to-number conversion always uses '.'
 * as the decimal mark, whatever the current culture, through the separator that Systeminfo
 * detects.
 */
using System;

namespace dradevex
{
    public class Coordinate
    {
        public override string ToString()
        {
            return "(" + mLatitude + "/" + mLongitude + ")";
        }
            
        /// <summary>
        /// Marks an altitude that was never given; the two-string constructor stores it.
        /// </summary>
        public static double NOT_SET_F = -1;

        protected double mLatitude  = 0;
        protected double mLongitude = 0;
        protected double mAltitude  = NOT_SET_F;

        public Coordinate(double latitude, double longitude, double altitude)
        {
            fill(latitude, longitude, altitude);
        }

        public Coordinate(string latitude, string longitude)
        {
            fill(convert(latitude), convert(longitude), NOT_SET_F);
        }

        public Coordinate(string latitude, string longitude, string altitude)
        {
            fill(convert(latitude), convert(longitude), convert(altitude));
        }
        
        private void fill(double latitude, double longitude, double altitude)
        {
            mLatitude  = latitude;
            mLongitude = longitude;
            mAltitude  = altitude;
        }

        public static double convert(string coordinate_str)
        {
            // A missing or empty minutes or seconds part counts as zero.
            string[] parts = coordinate_str.Split(':');
            double a = str2double(parts[0]);
            double b = 0;
            double c = 0;
            if (parts.Length >= 2) 
                b = str2double(parts[1]);
            if (parts.Length >= 3) 
                c = str2double(parts[2]);

            // The sign comes only from the text of the degree part. "-12:30:36" gives 12 + 30/60 +
            // 36/3600 = 12.51, which is then negated to -12.51. "-0:30" still yields -0.5, because
            // the check is on the text rather than on a.
            double ret = Math.Abs(a) + b/(60) + c/(60*60);
            return parts[0].Trim().StartsWith("-") ? -ret : ret;
        }

        public static double str2double(string str)
        {
            if (str.Trim().Length == 0) return 0;
    
            return Convert.ToDouble(str.Replace('.', Systeminfo.me().DecimalSeparator));
        }

        public static string convert(double coord)
        {            
            // Formatting follows the current culture, so under a comma culture 12.5 becomes "12,5"
            // and then "12.5".
            string s = "" + coord;
            return s.Replace(Systeminfo.me().DecimalSeparator, '.');
        }
        

        public double getAltitude()             { return mAltitude; }
        public double getLatitude()             { return mLatitude; }
        public double getLongitude()            { return mLongitude; }
        public void   setAltitude(double altitude)    { mAltitude = altitude; }
        public void   setLatitude(double latitude)    { mLatitude = latitude; }
        public void   setLongitude(double longitude)  { mLongitude = longitude; }
    }
}

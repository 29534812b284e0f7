/*
 * Parses one "type,name,lat,lon" line into a place for the line-based provider base class.
 */
using System;

namespace dradevex
{
    public class NamedLocationProviderWalt : NamedLocationProviderLineBased
    {
        public NamedLocationProviderWalt(string file)
            : base(file)
        {
        }

        /// <summary>
        /// Lines with fewer than four fields, or with a value whose parsing throws, give null.
        /// Example: "4,Peak,47.4,10.9" gives a Mountain named "Peak", whose description is also
        /// "Peak".
        /// </summary>
        protected override INamedLocation string2namedlocation(string str)
        {
            try
            {
                string[] arr = str.Split(',');
                if (arr.Length < 4)
                    return null;
                // The type integer is cast without a range check.
                LocationType type = (LocationType)Convert.ToInt32(arr[0]);
                string name = arr[1];
                double lat = ConvertEx.ToDouble(arr[2]);
                double lon = ConvertEx.ToDouble(arr[3]);
                Coordinate loc = new Coordinate(lat, lon, 0);
                return new NamedLocation(loc, name, name, type);
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public static string getPluginDescription()
        {
            return "Otto Format, Komma getrennt \"type,name,lat,lon\"";
        }

        public static string[] getPluginFileExtentions()
        {
            return new string[1] {
                "walt"
            };
        }
    }
}

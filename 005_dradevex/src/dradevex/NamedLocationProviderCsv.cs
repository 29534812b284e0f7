/*
 * Parses one CSV line "name,lat,lon[,type]" into a place for the line-based provider base class.
 */
using System;

namespace dradevex
{
    public class NamedLocationProviderCsv : NamedLocationProviderLineBased
    {
        public NamedLocationProviderCsv(string file)
            : base(file)
        {
        }

        /// <summary>
        /// The name doubles as the description. Missing fields or an unparsable type throw inside
        /// the try and yield null. Example: "Hill A,47.5,11.1,2" gives a Hill named "Hill A".
        /// </summary>
        protected override INamedLocation string2namedlocation(string str)
        {
            try
            {
                String[] arr = str.Split(',');
                String name = arr[0];
                String desc = name;
                double lat = ConvertEx.ToDouble(arr[1]);
                double lon = ConvertEx.ToDouble(arr[2]);
                Coordinate loc = new Coordinate(lat, lon, 0);

                LocationType type = LocationType.Undefined;
                // Without a fourth field the type stays Undefined; with one, the integer is cast
                // without a range check.
                if (arr.Length >= 4)
                    type = (LocationType)Convert.ToInt32(arr[3]);

                return new NamedLocation(loc, name, desc, type);
            }
            catch (Exception ex)
            {
                return null;
            }
        }


        public static string getPluginDescription()
        {
            return "Komma getrennt \"name,lat,lon\"";
        }

        public static string[] getPluginFileExtentions()
        {
            return new string[1] {
                "csv"
            };
        }
    }
}

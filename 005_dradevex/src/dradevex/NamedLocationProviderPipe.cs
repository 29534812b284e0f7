/*
 * Parses pipe-separated lines of category, longitude, latitude and name, where the angles are
 * packed as degrees, minutes and seconds.
 */
using System;

namespace dradevex {

	public class NamedLocationProviderPipe : NamedLocationProviderLineBased  {

		/// <summary>
		/// Static, so the printed count runs across all instances.
		/// </summary>
		private static int mCount=0;

		public NamedLocationProviderPipe(String file) : base(file) {
		}

		protected override INamedLocation string2namedlocation(string str) {
			try {
				mCount++;
				string[] coords = str.Split('|');
				double lon = ConvertEx.ToDouble(coords[1].Trim());
				double lat = ConvertEx.ToDouble(coords[2].Trim());
				string name = coords[3].Trim();
				// Example 473015: 47 + 30/60.0 + 15/3600.0 gives about 47.50417 degrees; the
				// minute part uses integer division.
				lat = (int)(lat / 10000) + (int)(lat % 10000) / 100 / 60.0 + (lat % 100) / 3600.0;
				lon = (int)(lon / 10000) + (int)(lon % 10000) / 100 / 60.0 + (lon % 100) / 3600.0;
				Coordinate target = new Coordinate(lat, lon, 0.0);
				System.Console.WriteLine("mCount: "+mCount);
				return (new NamedLocation(target, name, name));
			} catch (Exception e) {
				// Returning null makes moveNext skip this line.
				System.Console.WriteLine("ERROR: "+e+"\n"+str);
				return (null);
			}
		}

		public static String getPluginDescription() {
			return ("Pipe getrennt \"cat,lon,lat,name\"");
		}

		public static String[] getPluginFileExtentions() {
			return (new String[] { "pip" });
		}

	}
}

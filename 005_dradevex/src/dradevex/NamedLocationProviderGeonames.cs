/*
 * Turns tab-separated lines into NamedLocation objects for the line-based provider. It uses column
 * 1 or 2 for the name, columns 4 and 5 for the coordinate, column 6 for the location class, column
 * 7 for the tag, column 8 for the country and column 10 for the region code.
 */
using System;

namespace dradevex {

	public class NamedLocationProviderGeonames : NamedLocationProviderLineBased {

		/// <summary>
		/// True only with the encoding constructor, which selects column 1 instead of column 2.
		/// </summary>
		private bool mUseUmlaute;

		public NamedLocationProviderGeonames(String file , System.Text.Encoding enc) : base(file,enc) {
			mUseUmlaute = true;
		}

		public NamedLocationProviderGeonames(String file) : base(file) {
		}

		protected override INamedLocation string2namedlocation ( string str) {
			string[] cols    = str.Split('\t');
			Coordinate loc   = new Coordinate(cols[4], cols[5]);
			string     name  = mUseUmlaute?cols[1]:cols[2];
			// The label defaults to name plus cols[8]; with at least 11 columns, a nonempty name
			// resolved from "cols[8].cols[10]" replaces it.
			string     nameL = name + " ("+cols[8]+")";
			string     code  = "";

			if (cols.Length > 10) {
				code = cols[8]+"."+cols[10];
				string regionName = GeonamesCoderesolver.me().resolve(code);
				if (regionName!=null && regionName!="") {
					nameL = name + " ("+regionName+")";
				}
			}
			NamedLocation target = new NamedLocation(loc, normalize(name) , normalize(nameL), str2loctype(cols[6]));
			target.mTag = cols[7];
			return (target);
		}

		public static String getPluginDescription() {
			return ("Tabulator separated Genonames");
		}

		public static String[] getPluginFileExtentions() {
			return (new String[] { "txt" });
		}

		/// <summary>
		/// Maps the one-letter class; anything else, including empty, gives Undefined.
		/// </summary>
		protected static LocationType str2loctype (string loc_type_str) {
			switch (loc_type_str) {
				case "H" :
					return LocationType.See;
				case "L" :
					return LocationType.ParkRegion;
				case "S" :
					return LocationType.SpotHuette;
				case "P" :
					return LocationType.City;
				case "T" :
					return LocationType.Hill;
				case "V" :
					return LocationType.Forrest;
				default :
					return LocationType.Undefined;
			}
		}
	}
}

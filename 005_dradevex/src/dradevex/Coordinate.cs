/*
 * Stores latitude and longitude in decimal degrees plus an altitude. It converts degrees to and
 * from "deg:min:sec" text, measures great-circle distances in metres and builds and tests north-up
 * bounding boxes. Parsing goes through convert(string) and str2double, which accept the system's
 * decimal separator. Formatting goes through the static ToString.
 */
using System;
using System.Globalization;

namespace dradevex {
	public class Coordinate : WorldCoordinate {
		/// <summary>
		/// Marks an altitude that was not given; the parameterless constructor sets 0 instead.
		/// </summary>
		public static double NOT_SET_F = -1.0;

		protected double mAltitude = NOT_SET_F;

		public double Altitude { get { return mAltitude; } set { mAltitude = value; } }

		public Coordinate() {
			fill(0.0, 0.0, 0.0);
		}

		public Coordinate(double latitude, double longitude, double altitude) {
			fill(latitude, longitude, altitude);
		}

		public Coordinate(string latitude, string longitude) {
			fill(convert(latitude), convert(longitude), Coordinate.NOT_SET_F);
		}

		public Coordinate(string latitude, string longitude, string altitude) {
			fill(convert(latitude), convert(longitude), convert(altitude));
		}

		/// <summary>
		/// Copies only latitude and longitude, so the altitude keeps NOT_SET_F.
		/// </summary>
		public Coordinate(WorldCoordinate loc) {
			this.Latitude = loc.Latitude;
			this.Longitude = loc.Longitude;
		}

		void fill(double latitude, double longitude, double altitude) {
			this.Latitude = latitude;
			this.Longitude = longitude;
			Altitude = altitude;
		}

		/// <summary>
		/// Omits the altitude and formats the numbers with the current culture.
		/// </summary>
		public override String ToString() {
			return ("(" + Latitude + "/" + Longitude + ")");
		}

		public enum Format {
			eDD_MM_SS,
			eDD_MM,
			eDD
		};

		/// <summary>
		/// The sign is written as a prefix, so the parts below are formatted from the magnitude and
		/// truncated, not rounded.
		/// </summary>
		public static string ToString(double value, Format format) {
			string negativePrefix = "";
			if (value < 0.0) {
				negativePrefix = "-";
				value *= -1;
			}

			switch (format) {
			case Format.eDD_MM_SS: {
					// Example: 48.5125 gives 48 degrees, 30 minutes (0.5125 × 60 = 30.75
					// truncated) and 1845 − 1800 = 45 seconds, written "48:30:45,00" with
					// hundredths after the comma.
					int ddeg = (int)value;
					int mmin = (int)((value - ddeg) * 60.0);
					double mmsecs = ((value - ddeg) * 3600.0) - (mmin * 60);

					int mmsec = (int)mmsecs;
					int mmsecDezimals = (int)((mmsecs - mmsec) * 100);

					return negativePrefix + String.Format("{0:D}:{1:D2}:{2:D2},{3:D2}", ddeg, mmin, mmsec, mmsecDezimals);
				}
			case Format.eDD_MM: {
					// Example: 48.5125 gives 48 degrees and 30.75 minutes, written "48:30,75000"
					// with five digits of the minute fraction.
					int ddeg = (int)value;
					double mmin = ((value - ddeg) * 60.0);

					int mmin1 = (int)mmin;
					int mmin2 = (int)((mmin - mmin1) * 100000);

					return negativePrefix + String.Format("{0:D}:{1:D2},{2:D5}", ddeg, mmin1, mmin2);
				}
			case Format.eDD: {
					// N6 uses the current culture's separators, unlike the fixed comma in the two
					// formats above.
					return negativePrefix + String.Format("{0:N6}", value);
				}
			}

			return negativePrefix + value;
		}

		/// <summary>
		/// Accepts one to three colon-separated parts, each of which may have decimals. The sign
		/// comes from the first part, checked on its text as well so "-0:30" stays negative.
		/// Minutes and seconds are taken as unsigned. Example: "-12:30:36" gives -(12 + 0.5 + 0.01)
		/// = -12.51.
		/// </summary>
		public static double convert(String coordinate_str) {
			string[] coords = coordinate_str.Split(':');
			double vorzeichen = 1.0;


			double deg = str2double(coords[0]);
			if (deg < 0 || coords[0].Trim().StartsWith("-")) {
				vorzeichen = -1.0;
				deg = -1.0 * deg;
			}

			double min = 0.0;
			double sec = 0.0;

			if (coords.Length >= 2) {
				min = str2double(coords[1]);
			}
			if (coords.Length >= 3) {
				sec = str2double(coords[2]);
			}

			return vorzeichen * (deg + min / 60.0 + sec / 3600.0);
		}

		public static double str2double(string str) {
			if (str.Trim().Length == 0) {
				return 0.0;
			}
			return (System.Convert.ToDouble(str.Replace('.', Systeminfo.me().DecimalSeparator)));
		}

		/// <summary>
		/// Invariant culture with up to ten decimals and no trailing zeros, e.g. 12.5 gives "12.5".
		/// </summary>
		public static String convert(double coord) {
			return (coord.ToString("0.##########", System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
		}

		public double getAltitude() {
			return (Altitude);
		}

		public double getLatitude() {
			return (Latitude);
		}

		public double getLongitude() {
			return (Longitude);
		}

		public void setAltitude(double altitude) {
			Altitude = altitude;
		}

		public void setLatitude(double latitude) {
			Latitude = latitude;
		}

		public void setLongitude(double longitude) {
			Longitude = longitude;
		}

		private double toRadians(double deg) {
			return (deg / 180.0 * System.Math.PI);
		}

		private double toDegrees(double rad) {
			return (rad / System.Math.PI * 180.0);
		}

		/// <summary>
		/// Spherical law of cosines. The central angle in degrees × 60 gives nautical miles, ×
		/// 1.1515 statute miles, × 1609.344 metres, so one degree is about 111190 m. Altitude is
		/// ignored.
		/// </summary>
		public double distance(Coordinate to) {
			double dist = 0.0;

			dist = System.Math.Acos(
				 System.Math.Sin(toRadians(getLatitude()))
				 * System.Math.Sin(toRadians(to.getLatitude())) +
				 System.Math.Cos(toRadians(getLatitude()))
				 * System.Math.Cos(toRadians(to.getLatitude()))
				 * System.Math.Cos(toRadians(getLongitude() - to.getLongitude())));

			dist = toDegrees(dist);
			dist = dist * 60 * 1.1515;
			// convert miles to meters
			dist = dist * 1609.344;

			return (dist);
		}

		/// <summary>
		/// The test is strict, so a point on an edge is outside. It requires a north-up box whose
		/// top latitude is above the bottom one and whose left longitude is below the right one, so
		/// a box across ±180° longitude contains nothing. A null corner gives false.
		/// </summary>
		public bool contains(Coordinate topLeftPoint, Coordinate bottomRightPoint) {
			if (topLeftPoint == null || bottomRightPoint == null) {
				return (false);
			}

			if (topLeftPoint.getLatitude() > getLatitude()
				 && bottomRightPoint.getLatitude() < getLatitude()
				 && topLeftPoint.getLongitude() < getLongitude()
				 && bottomRightPoint.getLongitude() > getLongitude()) {
				return (true);
			} else {
				return (false);
			}
		}

		/// <summary>
		/// Maximum latitude with minimum longitude is the north-west corner of both points; the
		/// altitude is the larger of the two.
		/// </summary>
		public static Coordinate topLeft(Coordinate c1, Coordinate c2) {
			return (new Coordinate(System.Math.Max(c1.getLatitude(), c2.getLatitude()),
			System.Math.Min(c1.getLongitude(), c2.getLongitude()),
			System.Math.Max(c1.getAltitude(), c2.getAltitude()))
			);
		}

		/// <summary>
		/// Minimum latitude with maximum longitude is the south-east corner, which together with
		/// topLeft forms the box that contains expects.
		/// </summary>
		public static Coordinate bottomRight(Coordinate c1, Coordinate c2) {
			return (new Coordinate(System.Math.Min(c1.getLatitude(), c2.getLatitude()),
			System.Math.Max(c1.getLongitude(), c2.getLongitude()),
			System.Math.Max(c1.getAltitude(), c2.getAltitude()))
			);
		}

  }
}

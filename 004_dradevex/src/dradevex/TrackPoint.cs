/*
 * Holds one coordinate plus an optional name, symbol and timestamp, and converts it to and from
 * the text form "(lat,lon[,alt[,seconds]])[;Name]". The string constructor parses that form and
 * toString writes it back, with timestamps as whole seconds since Date.JavaEpoch. isNewSegment
 * treats a name equal to CmdNewSegment as a segment break.
 */
using System;
using java.util;

namespace dradevex
{
	public class TrackPoint : Coordinate
	{
		public string Name;
		public string Symbol;
        public DateTime TimeStamp = new DateTime(0);

		public static String CmdNewSegment = "#CMDNewSegment";

		public TrackPoint() : base(0,0,0)
		{
		}

		public bool isPoi()
		{
			// Any non-empty name counts, so the CmdNewSegment marker also makes this true.
			return Name != null && Name != "";
		}

		public bool isNewSegment()
		{
			return Name != null && Name.Equals (CmdNewSegment);
		}

		public TrackPoint(double latitude, double longitude, double altitude) : base(latitude, longitude, altitude)
		{
		}
		public TrackPoint(string latitude, string longitude) : base(latitude, longitude)
        {
        }
        public TrackPoint(string latitude, string longitude, string altitude)
            : base(latitude, longitude, altitude)
        {
        }
        public TrackPoint(Coordinate coord) : base(coord.getLatitude(), coord.getLongitude(), coord.getAltitude())
        {
        }

        public void setCoordinate(Coordinate coord)
        {
            setLatitude(coord.getLatitude());
            setLongitude(coord.getLongitude());
            setAltitude(coord.getAltitude());
        }
		
		/// <param name="str_and_meta">(1.11,1.11 [,1.11[,12334]])[;Name]</param>
		public TrackPoint(String str_and_meta) : base(0,0,0)
		{
            // Only the text before the first ';' and the text between the first and second ';' are
            // used; for "(1,2);A;B" the name is "A".
            String[] split_meta = str_and_meta.Split(';');
            String name = null;
			String str = split_meta[0];
            if (split_meta.Length > 1)
                name = split_meta[1];

			Name = name;

			// Parentheses are stripped wherever they appear, and then 2 to 4 comma-separated
			// fields are required.
			str = str.Replace("(", "");
			str = str.Replace(")", "");
			String[] split = str.Split(',');
			int split_length = split.Length;
			if (split_length < 2 || split_length > 4) {
				throw new Exception ("Invalid Trackpoint String \"" + str + "\"!");
			}
			setLatitude (ConvertEx.ToDouble(split[0]));
			setLongitude (ConvertEx.ToDouble(split[1]));
			// Without a third field the altitude stays -1.
			setAltitude (-1);
			if (split_length > 2) {
                setAltitude(ConvertEx.ToDouble(split[2]));
			}
			if (split_length > 3) {
                // The fourth field is whole seconds parsed as a 32-bit int; multiplying by 1000
                // turns it into milliseconds before java2net.
                long time = Convert.ToInt32(split[3]);
                TimeStamp = ConvertEx.java2net(time * 1000);
			}
        }

        public String toStringSimple()
        {
            TimeSpan span = TimeStamp - Date.JavaEpoch;
            int time = (int)span.TotalSeconds;
            // The timestamp is appended only when the second count is positive. Altitude is always
            // written, so "(1,2)" comes back with an altitude of -1.
            string cmd_timestamp = (time > 0) ? ("," + time) : "";
            return "(" + convert(getLatitude()) + "," + convert(getLongitude()) + "," + convert(getAltitude()) + cmd_timestamp + ")";
        }

		public String toString()
		{
			string str = toStringSimple();
            if (Name != null && Name.Length > 0)
                str += ";" + Name;
			return str;
		}
	}
}

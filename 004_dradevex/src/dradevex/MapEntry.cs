/*
 * One map found on disk, read from its description file (.gvg for Kompass and Alpenverein maps,
 * .xol for Swiss maps): "key=value" lines (ParameterHash) with
 *   Name=<map name>, Vendor=Kompass|Alpenverein|Swiss (default: Swiss for .xol, else Kompass),
 *   Scale=<scale number, e.g. 50000>, TopLeft=<lat>,<lon>, BottomRight=<lat>,<lon> (degrees),
 *   Group=true when the map belongs to a set of maps of one area at several scales.
 */
using System;
using System.IO;

namespace dradevex
{
	public class MapEntry
	{
		public string Name { get; private set; }
		public MapVendors Vendor { get; private set; }
		public long Scale { get; private set; }
		public Coordinate TopLeft { get; private set; }
		public Coordinate BottomRight { get; private set; }
		public bool mGroup;
		private readonly string mFile;

		public MapEntry(string file)
		{
			mFile = Path.GetFullPath(file);
			ParameterHash desc = new ParameterHash();
			desc.FromFile(mFile);
			Name = desc.GetString("Name", Path.GetFileNameWithoutExtension(file)).Trim();
			string vendor = desc.GetString("Vendor", Path.GetExtension(file).ToLower() == ".xol" ? "Swiss" : "Kompass").Trim();
			Vendor = (MapVendors)Enum.Parse(typeof(MapVendors), "eMapVendor" + vendor, true);
			Scale = Convert.ToInt64(desc.GetStringThrow("Scale").Trim());
			TopLeft = readCoordinate(desc, "TopLeft");
			BottomRight = readCoordinate(desc, "BottomRight");
			mGroup = desc.GetBool("Group", "false");
		}

		private static Coordinate readCoordinate(ParameterHash desc, string key)
		{
			string[] latLon = desc.GetStringThrow(key).Split(',');
			return new Coordinate(latLon[0].Trim(), latLon[1].Trim());
		}

		public Coordinate getTopLeft() { return TopLeft; }
		public Coordinate getBottomRight() { return BottomRight; }
		public string getFullFileName() { return mFile; }

		public string getTooltip()
		{
			return Name + "\nHersteller: " + Vendor.ToString().Substring("eMapVendor".Length) + "\nMaßstab: 1:" + Scale
				+ "\nBereich: " + Coordinate.convert(TopLeft.getLatitude()) + "/" + Coordinate.convert(TopLeft.getLongitude())
				+ " bis " + Coordinate.convert(BottomRight.getLatitude()) + "/" + Coordinate.convert(BottomRight.getLongitude())
				+ "\nDatei: " + mFile;
		}

		public override string ToString()
		{
			return Name + " (1:" + Scale + ")";
		}
	}
}

/*
 * Reads and writes tracks as KML text. A shared base class keeps string properties for each
 * storage object, which subclasses query, for example to learn whether heights should be left out.
 * The KML writer fills a template with the track's non-POI points. The reader collects points from
 * coordinates elements inside a LineString and parses them with a fixed decimal separator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text;
using System.Windows.Forms;
using System.Globalization;

namespace dradevex
{

    
    public abstract class TrackStorageBase : ITrackStorage
    {
        public static String PropertyNoHeightMeters = "Prop.NoHeightMeters";
        /// <summary>
        /// Keyed by TrackStoragePropertyName.Name; setting the same name again replaces the earlier
        /// value, and unset names read back as null.
        /// </summary>
        private Dictionary<String,String> properties = new Dictionary<string,string>();


        protected TrackStorageBase()
        {
        }

        
        public abstract FileFormat.eFileFormats getFormat();
        
        public abstract void writeTrack(Track trk, String filename);

        public abstract void readTrack(String filename, Track dstTrack);

        public virtual void setProperty(TrackStoragePropertyName param, String value) {
            properties[param.Name] = value;
        }

        public virtual String getProperty(TrackStoragePropertyName param)
        {
            String val;
            if (properties.TryGetValue(param.Name, out val)) {
                return val;
            }
            return null;
        }

        protected bool IsNoHeightMeters()
        {
            // Only the exact, case-sensitive string "true" counts; an unset property gives null
            // and so false.
            return this.getProperty(TrackStoragePropertyName.PropertyNoHeightMeters) == "true";
        }

		
    }



	public class TrackStorageKml: TrackStorageBase
	{
		
		public override void writeTrack( Track trk, String filename ){
			// The template is read once from tpl.kml beside the executable and kept in a static
			// field shared by every instance.
			if (mKmlTemplate == null) {
				StringBuilder sb = new StringBuilder();
				string tplFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "tpl.kml");
				StreamReader sr = new StreamReader(tplFile);
				while(true) {
					string line = sr.ReadLine();
					if (line == null) {
						break;
					}
					sb.Append(line);
					sb.Append("\n");
				}
				mKmlTemplate = sb.ToString();	
			}

			// points
			StringBuilder coordinates = new StringBuilder();
			for(int i = 0; i < trk.getTrackPointCount(); i++) {
				TrackPoint pt = trk.getTrackPoint(i);
				// POI points are left out of the line; each other point becomes "lon,lat,alt "
				// with longitude first, as KML expects.
				if (!pt.isPoi()) {
					coordinates.Append(Coordinate.convert(pt.getLongitude()));
					coordinates.Append(",");
					coordinates.Append(Coordinate.convert(pt.getLatitude()));
					coordinates.Append(",");
					coordinates.Append(Coordinate.convert(pt.getAltitude()));
					coordinates.Append(" ");
				}
			}



			// output
			string newKml = mKmlTemplate.Replace("{coordinates}", coordinates.ToString());
			// The {name} placeholder gets the target file's base name, e.g. C:\tracks\tour.kml
			// gives tour.
			newKml = newKml.Replace("{name}", Path.GetFileNameWithoutExtension(filename));
			StreamWriter sw = new StreamWriter(filename);
			sw.WriteLine(newKml);
			sw.Close();

		}

		public override void readTrack(string filename, Track dstTrack)
		{

			// True only between a LineString start and end tag, so coordinates in any other
			// element are ignored.
			bool within = false;



			dstTrack.FileName = filename;
			using (StreamReader sr = new StreamReader(filename)) {
				using ( XmlReader myReader = XmlReader.Create(sr)) {
					//process each of the child nodes
					while (myReader.Read()) {

						if (myReader.IsStartElement() && myReader.Name == "LineString") {
							within = true;
						} else if (!myReader.IsStartElement() && myReader.Name == "LineString") {
							within = false;
						} else if (within &&  myReader.IsStartElement() && myReader.Name == "coordinates") {
							var tmp = replaceCharacters(myReader.ReadString());
							var coords = tmp.Trim().Split(new char[] { ' ', '\n' });

							for (int i = 0; i < coords.Length ; i++) {
								string coord = coords[i].Trim();
								if (coord != "") {
									string[] lnglat = coord.Split(new char[] { ',' });
									// Each tuple is longitude,latitude[,height]; e.g.
									// "8.5,47.3,400" gives lng 8.5, lat 47.3 and height 400, while
									// a two-part tuple keeps height 0.
									double lng = Convert.ToDouble(lnglat[0], formatProvider);
									double lat = Convert.ToDouble(lnglat[1], formatProvider);
									double height = 0;
									if (lnglat.Length >= 3) {
										height = Convert.ToDouble(lnglat[2], formatProvider);
									}
									// TrackPoint takes latitude first, the reverse of the KML
									// tuple order.
									dstTrack.addTrackPoint(new TrackPoint(lat, lng, height));
								}
							}
						}
					}
				}
			}


		}


		private static string mKmlTemplate = null;
		/// <summary>
		/// Fixes the decimal separator to a period so parsing does not follow the current culture,
		/// where a comma may be the separator.
		/// </summary>
		private static NumberFormatInfo formatProvider = new NumberFormatInfo() {NumberDecimalSeparator = "."};

		/// <summary>
		/// Keeps only digits, spaces, periods, commas and minus signs and turns line breaks into
		/// spaces; every other character, tabs included, is dropped.
		/// </summary>
		private static string replaceCharacters(string str)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < str.Length; i++) {
				char c = str[i];
				if (('0' <= c) && (c <= '9')) {
					sb.Append(c);
				} else if (' ' == c) {
					sb.Append(c);
				} else if ('.' == c) {
					sb.Append(c);
				} else if (',' == c) {
					sb.Append(c);
				} else if ('-' == c) {
					sb.Append(c);
				} else if ('\n' == c) {
					sb.Append(' ');
				} else if ('\r' == c) {
					sb.Append(' ');
				}  
			}
			return sb.ToString();
		}

		public override FileFormat.eFileFormats getFormat()
		{
			return FileFormat.eFileFormats.KML;
		}

	}



}

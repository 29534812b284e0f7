/*
 * Classifies map and track files. getFormat decides by extension first and then, unless told not
 * to read, by checking the first 256 characters for known headers. The enum places BEGIN/END
 * markers around each group, so isTrackFormat and isMapFormat are plain range tests.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace dradevex {
    public class FileFormat {

        private static Regex mRegexPcx5 = new Regex("\\n\\s*I\\s+PCX5");

        public enum eFileFormats {
            UNKOWN = 0,

            // Tracks
            BEGIN_TRACK = 1,
            APEMAP_TRK = 2,
            KOMPASS_TK = 3,
            KOMPASS_WP = 4,
            PCX5 = 5,
            GPX = 6,
            KML = 7,
            OVL = 8,
            CSV = 9,
            NMEA = 10,
            END_TRACK = 11,

            // Maps
            BEGIN_MAP = 12,
            KOMPASS_GVG = 13,
            KOMPASS_GMP = 14,
            END_MAP = 15,


        };


        public string[] getSuppurtedTrackFileExtentions(eReadWrite mode) {
            string[] arr = new string[] { "trk", "tk", "wp","gpx","ovl" };
            return arr;
        }

        /// <summary>
        /// The bounds are strict, so only values 2 to 10 qualify: PCX5 (5) is a track format, while
        /// BEGIN_TRACK and END_TRACK are not.
        /// </summary>
        public static bool isTrackFormat(eFileFormats format) {
            if (eFileFormats.BEGIN_TRACK < format && format < eFileFormats.END_TRACK)
                return true;
            return false;
        }

        public static bool isMapFormat(eFileFormats format) {
            if (eFileFormats.BEGIN_MAP < format && format < eFileFormats.END_MAP)
                return true;
            return false;
        }

        public enum eReadWrite {
            Read = 0,
            Write = 1,
        }

        /// <summary>
        /// True when s1 starts with s2, comparing s2.Length characters, e.g. "[track]\r\n..."
        /// against "[track]" gives true.
        /// </summary>
        public static bool compareLeft(string s1, string s2) {
            return String.Compare(s1, 0, s2, 0, s2.Length) == 0;
        }

        public static eFileFormats getFormat(String file_name, bool dont_read) {
            String str = null;

            String ext = Path.GetExtension(file_name).ToLower();
            if (ext == ".gvg")
                return FileFormat.eFileFormats.KOMPASS_GVG;

            if (ext == ".gmp")
                return FileFormat.eFileFormats.KOMPASS_GMP;

            if (ext == ".tk")
                return FileFormat.eFileFormats.KOMPASS_TK;

            if (ext == ".wp")
                return FileFormat.eFileFormats.KOMPASS_WP;

            if (ext == ".kml")
                return FileFormat.eFileFormats.KML;

            if (ext == ".ovl")
                return FileFormat.eFileFormats.OVL;

            if (ext == ".csv")
                return FileFormat.eFileFormats.CSV;

            if (ext == ".nmea")
                return FileFormat.eFileFormats.NMEA;

            // With dont_read, .trk and .gpx are mapped by extension alone and anything else is
            // UNKOWN; without it, these extensions are decided by the file content below.
            if (dont_read) {
                // nur aufgrund der Endung!

                if (ext == ".trk")
                    return FileFormat.eFileFormats.APEMAP_TRK;
                if (ext == ".gpx")
                    return FileFormat.eFileFormats.GPX;

                return FileFormat.eFileFormats.UNKOWN;
            }

            // Any failure to open or read the file yields UNKOWN instead of an exception.
            try {
                char[] buffer = new char[256];

                // read the first 256 chars
                StreamReader sr = new StreamReader(file_name);
                // A file shorter than 256 characters leaves the rest of the buffer as '\0'
                // characters, which neither check below depends on.
                sr.ReadBlock(buffer, 0, buffer.Length);
                str = new String(buffer);
                sr.Close();
            } catch (Exception) {
                return FileFormat.eFileFormats.UNKOWN;
            }

            if (str == null)
                return FileFormat.eFileFormats.UNKOWN;


            // A file starting with "[track]" or "[points]" is a TRK file; "<gpx" anywhere in the
            // first 256 characters means GPX.
            if (compareLeft(str, "[track]") || compareLeft(str, "[points]"))
                return FileFormat.eFileFormats.APEMAP_TRK;

            if (str.IndexOf("<gpx") >= 0)
                return FileFormat.eFileFormats.GPX;

            return FileFormat.eFileFormats.UNKOWN;
        }
    }
}

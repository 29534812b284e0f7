/*
 * Classifies a file as a track or map format. It checks the extension first and, unless dont_read
 * is set, then sniffs the first 256 characters for known headers. The enum's BEGIN_ and END_
 * members bracket each group so that range checks can test membership.
 */
using System.IO;
using System.Text.RegularExpressions;

namespace dradevex
{
    public class FileFormat
    {
        public enum eFileFormats { UNKOWN, BEGIN_TRACK, APEMAP_TRK, KOMPASS_TK, KOMPASS_WP, PCX5, GPX, END_TRACK, BEGIN_MAP, KOMPASS_GVG, KOMPASS_GMP, END_MAP }

        /// <summary>
        /// The strict bounds exclude the sentinels: APEMAP_TRK through GPX count as tracks, and
        /// UNKOWN is neither.
        /// </summary>
        public static bool isTrackFormat(FileFormat.eFileFormats format)
        {
            if (FileFormat.eFileFormats.BEGIN_TRACK < format && format < FileFormat.eFileFormats.END_TRACK) return true;
            return false;
        }

        public static bool isMapFormat(FileFormat.eFileFormats format)
        {
            if (FileFormat.eFileFormats.BEGIN_MAP < format && format < FileFormat.eFileFormats.END_MAP) return true;
            return false;
        }

        private static  Regex mRegexPcx5 = new Regex("\\n\\s*I\\s+PCX5");
        
        /// <summary>
        /// True when s1 begins with s2, compared over s2.Length characters and case-sensitively.
        /// </summary>
        public static bool compareLeft(string s1, string s2)
        {
            return string.Compare(s1, 0, s2, 0, s2.Length) == 0;
        }

        public static eFileFormats getFormat(string file_name, bool dont_read)
        {
            char[] head = new char[256];
            string txt = null;

            string ext = Path.GetExtension(file_name).ToLower();

            // These four extensions decide the format without opening the file, whatever dont_read
            // says.
            if (ext == ".gvg") return FileFormat.eFileFormats.KOMPASS_GVG;
            if (ext == ".gmp") return FileFormat.eFileFormats.KOMPASS_GMP;
            if (ext == ".tk") return eFileFormats.KOMPASS_TK;
            if (ext == ".wp") return eFileFormats.KOMPASS_WP;
            if (dont_read)
            {
                if (ext == ".trk") return FileFormat.eFileFormats.APEMAP_TRK;
                if (ext == ".gpx") return FileFormat.eFileFormats.GPX;
                return FileFormat.eFileFormats.UNKOWN;
            }

            // Slots of head that are not filled stay '\0'. Any failure while opening or reading
            // gives UNKOWN.
            try 
            {
                StreamReader sr = new StreamReader(file_name);
                sr.ReadBlock(head, 0, head.Length);
                txt = new string(head);
                sr.Close();
            }
            catch (System.Exception) 
            {
                return eFileFormats.UNKOWN;
            }
            if (txt == null) return eFileFormats.UNKOWN;
            // When reading, ".trk" is not trusted. The file must begin exactly with "[track]" or
            // "[points]", while "<gpx" may appear anywhere in the 256-character prefix.
            if (compareLeft(txt, "[track]") || compareLeft(txt, "[points]"))
                return eFileFormats.APEMAP_TRK;
            if (txt.IndexOf("<gpx") >= 0) 
                return eFileFormats.GPX;
            
            return eFileFormats.UNKOWN;
        }
    }
}

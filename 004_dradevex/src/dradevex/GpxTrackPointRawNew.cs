/*
 * Turns one GPX track point into plain strings, either from an XML element or from a key/value
 * dictionary, and builds a Coordinate from them on demand. Both constructors require lat and lon,
 * default the optional fields to empty strings, and merge name and desc into a single one-line
 * NameStr. The static helpers read the XML side: an attribute first, then a child element in the
 * "ns" namespace.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace dradevex
{
    public class GpxTrackPointRawNew
    {
        public string LatStr;
        public string LonStr;
        public string AltStr;
        public string TimeStr;
        public string NameStr;
        public string SymStr;
        public string CcStr;
        public string CodeStr;
        public string CmtStr;

        /// <summary>
        /// Built by the first getCoordinate call and reused after that, so later edits to LatStr,
        /// LonStr or AltStr do not reach it.
        /// </summary>
        private Coordinate coord;
        public Coordinate getCoordinate()
        {
            if (coord == null)
            {
                coord = new Coordinate(LatStr, LonStr, AltStr);
            }
            return coord;
        }

        public GpxTrackPointRawNew(XmlElement node, XmlNamespaceManager xmlNS)
        {            
            // getValue reads the attribute first and falls back to a child element, so both
            // lat="…" and a child lat element are accepted.
            LatStr = getValue(node, xmlNS, "lat");
            LonStr = getValue(node, xmlNS, "lon");
            if (LatStr == null || LatStr == "")
            {
                throw new Exception("gpx trkpt without \"lat\" value ist not allowed!");
            }
            if (LonStr == null || LonStr == "")
            {
                throw new Exception("gpx trkpt without \"lon\" value ist not allowed!");
            }
            
            AltStr = getSubnode(node, xmlNS, "ele");
            TimeStr = getSubnode(node, xmlNS, "time");
            
            NameStr = getSubnode(node, xmlNS, "name");
            string desc = getSubnode(node, xmlNS, "desc");  
            if (desc != null)
            {
                NameStr += " " + desc;
                NameStr = NameStr.Trim();
            }
            // "\r\n" has to be replaced first, so a Windows line break becomes one space rather
            // than two.
            NameStr = NameStr.Replace("\r\n", " ");
            NameStr = NameStr.Replace("\n", " ");
            NameStr = NameStr.Replace("\r", " ");

            SymStr = getSubnode(node, xmlNS, "sym");
            CcStr = getSubnode(node, xmlNS, "cc");
            CodeStr = getSubnode(node, xmlNS, "code");
            CmtStr = getSubnode(node, xmlNS, "cmt");
        }

        public GpxTrackPointRawNew(Dictionary<string, string> values)
        {
            // A missing key throws KeyNotFoundException from the indexer. Only a present but null
            // or empty value reaches the checks below.
            LatStr = values["lat"];
            LonStr = values["lon"];
            if (LatStr == null || LatStr == "")
            {
                throw new Exception("gpx trkpt without \"lat\" value ist not allowed!");
            }
            if (LonStr == null || LonStr == "")
            {
                throw new Exception("gpx trkpt without \"lon\" value ist not allowed!");
            }

            if (!values.TryGetValue("ele", out AltStr))
            {
                AltStr = "";
            }
            if (!values.TryGetValue("time", out TimeStr))
            {
                TimeStr = "";
            }

            if (!values.TryGetValue("name", out NameStr))
            {
                NameStr = "";
            }
            string desc = null;
            // When there is no desc, desc stays null and the concatenation adds only a space,
            // which Trim removes. For example "Peak" gives "Peak " and then "Peak".
            values.TryGetValue("desc", out desc);
            NameStr += " " + desc;
            NameStr = NameStr.Trim();
            NameStr = NameStr.Replace("\r\n", " ");
            NameStr = NameStr.Replace("\n", " ");
            NameStr = NameStr.Replace("\r", " ");

            if (!values.TryGetValue("sym", out SymStr))
            {
                SymStr = "";
            }
            if (!values.TryGetValue("cc", out CcStr))
            {
                CcStr = "";
            }
            if (!values.TryGetValue("code", out CodeStr))
            {
                CodeStr = "";
            }
            if (!values.TryGetValue("cmt", out CmtStr))
            {
                CmtStr = "";
            }
        }

        public override string ToString()
        {
            // Empty optional parts leave adjacent commas, for example "47.1,11.2,,".
            return LatStr + "," + LonStr + "," + AltStr + "," + TimeStr;
        }

        /// <summary>
        /// Returns "" and never null when the child is missing. The XPath needs the prefix "ns"
        /// registered in xmlNS, because an unregistered prefix makes the query throw.
        /// </summary>
        public static string getSubnode(XmlElement node, XmlNamespaceManager xmlNS, string node_name)
        {
            XmlElement sn = (XmlElement)node.SelectSingleNode("child::ns:" + node_name, xmlNS);
            if (sn == null)
            {
                return "";
            }
            else
            {
                return sn.InnerText;
            }
        }

        public static string getValue(XmlElement node, XmlNamespaceManager xmlNS, string name)
        {
            string result = node.GetAttribute(name);
            if (result == null || result == "")
            {
                result = getSubnode(node, xmlNS, name);
            }
            return result;
        }

    }
}

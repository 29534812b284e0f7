/*
 * Reads GPX into a flat point list: all waypoints come first, then each track segment or route,
 * each opened by a new-segment marker point. Writing reverses this. Named points go to wpt
 * elements, and the rest are grouped into trkseg elements inside a single trk, with a new trkseg
 * at each marker.
 */
using System;
using System.Globalization;
using System.Xml;

namespace dradevex {
    /// <summary>
    /// GPX 1.1: waypoints (wpt) are named points; each track segment (trkseg) and route (rte)
    /// starts a new segment.
    /// </summary>
    public class TrackStorageGpx : TrackStorageBase {
        /// <summary>
        /// The namespace written on every element. Reading instead uses whatever namespace the root
        /// declares.
        /// </summary>
        const string Ns = "http://www.topografix.com/GPX/1/1";

        public override void readTrack(string filename, Track dstTrack) {
            dstTrack.FileName = filename;
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            // Bound to the document's own root namespace, so files with another GPX namespace
            // still match the ns: queries.
            ns.AddNamespace("ns", doc.DocumentElement.NamespaceURI);
            foreach(XmlElement wpt in doc.DocumentElement.SelectNodes("ns:wpt", ns)) {
                dstTrack.addTrackPoint(createPoint(wpt, ns, true));
            }
            // The XPath union returns nodes in document order, so trkseg and rte elements are read
            // interleaved as they appear.
            foreach(XmlElement seg in doc.DocumentElement.SelectNodes("ns:trk/ns:trkseg|ns:rte", ns)) {
                TrackPoint newSegment = new TrackPoint();
                newSegment.Name = TrackPoint.CmdNewSegment;
                dstTrack.addTrackPoint(newSegment);
                foreach(XmlElement pt in seg.SelectNodes("ns:trkpt|ns:rtept", ns)) {
                    dstTrack.addTrackPoint(createPoint(pt, ns, false));
                }
            }
        }

        private static TrackPoint createPoint(XmlElement node, XmlNamespaceManager ns, bool named) {
            GpxTrackPointRawNew raw = new GpxTrackPointRawNew(node, ns);
            TrackPoint tp = new TrackPoint(raw.getCoordinate());
            // Waypoints without a name get "?"; track and route points get no name at all.
            if(named) tp.Name = raw.NameStr == "" ? "?" : raw.NameStr;
            if(raw.SymStr != "") tp.Symbol = raw.SymStr;
            // AdjustToUniversal converts offsets, e.g. 10:00 at +02:00 becomes 08:00 UTC, matching
            // the 'Z' written by writePoint.
            if(raw.TimeStr != "") tp.TimeStamp = DateTime.Parse(raw.TimeStr, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
            return tp;
        }

        public override void writeTrack(Track trk, string filename) {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using(XmlWriter w = XmlWriter.Create(filename, settings)) {
                w.WriteStartElement("gpx", Ns);
                w.WriteAttributeString("version", "1.1");
                w.WriteAttributeString("creator", "dradevex");
                for(int i = 0; i < trk.getTrackPointCount(); i++) {
                    TrackPoint p = trk.getTrackPoint(i);
                    // First pass: named points become wpt elements, which GPX places before trk.
                    if(p.isPoi() && !p.isNewSegment()) writePoint(w, "wpt", p);
                }
                w.WriteStartElement("trk", Ns);
                bool inSegment = false;
                for(int i = 0; i < trk.getTrackPointCount(); i++) {
                    TrackPoint p = trk.getTrackPoint(i);
                    // The second pass skips those named points, so a named point in the middle of
                    // a segment does not split it.
                    if(p.isPoi() && !p.isNewSegment()) continue;
                    // A marker closes the open trkseg. A leading marker or several markers in a
                    // row open nothing, since a trkseg starts only at the next plain point.
                    if(inSegment && p.isNewSegment()) {
                        w.WriteEndElement();
                        inSegment = false;
                    }
                    if(p.isNewSegment()) continue;
                    if(!inSegment) w.WriteStartElement("trkseg", Ns);
                    inSegment = true;
                    writePoint(w, "trkpt", p);
                }
                // WriteEndDocument closes whatever is still open: the last trkseg, the trk and the
                // gpx element.
                w.WriteEndDocument();
            }
        }

        private void writePoint(XmlWriter w, string element, TrackPoint p) {
            w.WriteStartElement(element, Ns);
            w.WriteAttributeString("lat", Coordinate.convert(p.getLatitude()));
            w.WriteAttributeString("lon", Coordinate.convert(p.getLongitude()));
            // Elevation is left out when the no-height property is set or the altitude is unset.
            if(!IsNoHeightMeters() && p.getAltitude() != Coordinate.NOT_SET_F) w.WriteElementString("ele", Ns, Coordinate.convert(p.getAltitude()));
            // Ticks 0 is default(DateTime) and means no time. The value is formatted as is with
            // 'Z', without converting it.
            if(p.TimeStamp.Ticks != 0) w.WriteElementString("time", Ns, p.TimeStamp.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture));
            // Only wpt elements reach this with isPoi true, because the track pass skips such
            // points.
            if(p.isPoi()) w.WriteElementString("name", Ns, p.Name);
            if(p.Symbol != null) w.WriteElementString("sym", Ns, p.Symbol);
            w.WriteEndElement();
        }

        public override FileFormat.eFileFormats getFormat() {
            return FileFormat.eFileFormats.GPX;
        }
    }
}

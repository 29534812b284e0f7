/*
 * Parses the file line by line. Each section's key=value pairs are collected in a case-insensitive
 * dictionary. A finished section is turned into points when the next header or the end of the file
 * is reached. Writing walks one step past the last point, and that extra step flushes a line that
 * is still being collected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace dradevex {
    /// <summary>
    /// ASCII overlay (.ovl): INI-like sections "[Symbol n]"; a symbol with "Punkte=n" and
    /// XKoord0..n-1/YKoord0..n-1 (longitude/latitude in degrees) is a line, which starts a new
    /// segment; a symbol with one XKoord/YKoord is a named point (its Text). "[Overlay]" counts
    /// the symbols.
    /// </summary>
    public class TrackStorageOvl : TrackStorageBase {
        public override void readTrack(string filename, Track dstTrack) {
            dstTrack.FileName = filename;
            // Null until the first header, so key lines before any section are ignored.
            Dictionary<string, string> symbol = null;
            string section = null;
            foreach(string raw in File.ReadAllLines(filename, Encoding.Default)) {
                string line = raw.Trim();
                if(line.StartsWith("[") && line.EndsWith("]")) {
                    // A section is complete only once the next header appears, so the previous
                    // section is converted here.
                    addSymbol(section, symbol, dstTrack);
                    section = line.Substring(1, line.Length - 2);
                    symbol = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                } else if(symbol != null && line.IndexOf('=') > 0) {
                    int idx = line.IndexOf('=');
                    // A repeated key overwrites its earlier value.
                    symbol[line.Substring(0, idx).Trim()] = line.Substring(idx + 1).Trim();
                }
            }
            // Converts the last section, which no header follows.
            addSymbol(section, symbol, dstTrack);
        }

        private static void addSymbol(string section, Dictionary<string, string> symbol, Track dstTrack) {
            // Only Symbol sections produce points; [Overlay], other sections and the initial null
            // section are skipped.
            if(section == null || !section.StartsWith("Symbol", StringComparison.OrdinalIgnoreCase)) return;
            string count, text;
            // Punkte marks a line: a new-segment marker is added, then the line's points. A
            // missing XKoord or YKoord for some index throws KeyNotFoundException.
            if(symbol.TryGetValue("Punkte", out count)) {
                TrackPoint newSegment = new TrackPoint();
                newSegment.Name = TrackPoint.CmdNewSegment;
                dstTrack.addTrackPoint(newSegment);
                for(int i = 0; i < int.Parse(count); i++) {
                    // Y is latitude and X is longitude; the format carries no altitude.
                    dstTrack.addTrackPoint(new TrackPoint(parse(symbol["YKoord" + i]), parse(symbol["XKoord" + i]), Coordinate.NOT_SET_F));
                }
            } else if(symbol.ContainsKey("XKoord")) {
                TrackPoint tp = new TrackPoint(parse(symbol["YKoord"]), parse(symbol["XKoord"]), Coordinate.NOT_SET_F);
                // Falls back to the section name, e.g. "Symbol 3", when Text is absent or empty.
                tp.Name = symbol.TryGetValue("Text", out text) && text != "" ? text : section;
                dstTrack.addTrackPoint(tp);
            }
        }

        private static double parse(string value) {
            // Invariant culture, so coordinates are read with '.' whatever the system locale.
            return double.Parse(value, CultureInfo.InvariantCulture);
        }

        public override void writeTrack(Track trk, string filename) {
            StringBuilder sb = new StringBuilder();
            int symbols = 0;
            List<TrackPoint> line = new List<TrackPoint>();
            // Runs up to Count inclusive; the extra step with p null flushes a line still
            // collected at the end.
            for(int i = 0; i <= trk.getTrackPointCount(); i++) {
                TrackPoint p = i < trk.getTrackPointCount() ? trk.getTrackPoint(i) : null;
                // A marker or the end writes the collected points as one Typ=3 symbol. An empty
                // list writes nothing, so a leading marker or markers in a row add no empty
                // symbol.
                if((p == null || p.isNewSegment()) && line.Count > 0) {
                    sb.Append("[Symbol ").Append(++symbols).Append("]\r\nTyp=3\r\nGroup=1\r\nCol=1\r\nZoom=1\r\nSize=2\r\nArt=1\r\nPunkte=").Append(line.Count).Append("\r\n");
                    for(int k = 0; k < line.Count; k++) {
                        sb.Append("XKoord").Append(k).Append('=').Append(Coordinate.convert(line[k].getLongitude())).Append("\r\n");
                        sb.Append("YKoord").Append(k).Append('=').Append(Coordinate.convert(line[k].getLatitude())).Append("\r\n");
                    }
                    line.Clear();
                } else if(p != null && p.isPoi() && !p.isNewSegment()) {
                    sb.Append("[Symbol ").Append(++symbols).Append("]\r\nTyp=2\r\nGroup=1\r\nCol=1\r\nZoom=1\r\nSize=2\r\nText=").Append(p.Name).Append("\r\n");
                    sb.Append("XKoord=").Append(Coordinate.convert(p.getLongitude())).Append("\r\nYKoord=").Append(Coordinate.convert(p.getLatitude())).Append("\r\n");
                } else if(p != null && !p.isNewSegment()) {
                    line.Add(p);
                }
            }
            // The total of sections written, as counted by ++symbols above.
            sb.Append("[Overlay]\r\nSymbols=").Append(symbols).Append("\r\n");
            // Uses the same encoding as readTrack, so names with non-ASCII letters read back
            // unchanged.
            File.WriteAllText(filename, sb.ToString(), Encoding.Default);
        }

        public override FileFormat.eFileFormats getFormat() {
            return FileFormat.eFileFormats.OVL;
        }
    }
}

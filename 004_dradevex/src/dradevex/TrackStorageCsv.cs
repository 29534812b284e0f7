/*
 * Saves a track as semicolon-separated text with a header row, and reads such files back into a
 * track. Writing keeps a running distance over the non-POI points, writes ordinary points in track
 * order and holds named points back in a buffer, appending them after all other rows with an empty
 * distance field. Reading skips the header, ignores rows with fewer than six fields and restores
 * only latitude, longitude, altitude and name; the distance and timestamp columns are not read
 * back.
 */
using System;
using System.IO;
using System.Text;

namespace dradevex {
    public class TrackStorageCsv : TrackStorageBase {
        const char SepChar=';';
        public override void writeTrack(Track trk, string filename) {
            StringBuilder wps=new StringBuilder();
            double totalDistance=0;
            TrackPoint prevPoint=null;
            using(StreamWriter sw=new StreamWriter(filename, false, Encoding.UTF8)) {
                sw.Write("Latitude [°]");
                sw.Write(SepChar);
                sw.Write("Longitude [°]");
                sw.Write(SepChar);
                sw.Write("Altutude [m]");
                sw.Write(SepChar);
                sw.Write("Distance [m]");
                sw.Write(SepChar);
                sw.Write("Timestamp");
                sw.Write(SepChar);
                sw.Write("Name");
                sw.WriteLine();
                for(int i=0; i<trk.getTrackPointCount(); ++i) {
                    TrackPoint p=trk.getTrackPoint(i);
                    // A point counts as a waypoint when it has a name and does not start a new
                    // segment; its row is deferred to the buffer.
                    bool isWp = !String.IsNullOrEmpty(p.Name) && !p.isNewSegment();
                    // POI points add no distance and never become prevPoint, so each distance step
                    // spans two consecutive non-POI points.
                    if(!p.isPoi()) {
                        if(prevPoint != null) totalDistance+=p.distance(prevPoint);
                        prevPoint=p;
                    }
                    StringBuilder line = new StringBuilder();
                    line.Append(p.Latitude).Append(SepChar);
                    line.Append(p.Longitude).Append(SepChar);
                    line.Append(p.Altitude).Append(SepChar);
                    // The distance is truncated to whole metres, so 1234.9 is written as 1234.
                    line.Append(isWp ? "" : ((int)totalDistance).ToString()).Append(SepChar);
                    line.Append(p.TimeStamp).Append(SepChar);
                    line.Append("\""+p.Name+"\"");
                    if(isWp) {
                        wps.AppendLine(line.ToString());
                    } else {
                        sw.WriteLine(line);
                    }
                }
                // Deferred waypoint rows come after every track row, so the file order can differ
                // from the track order.
                sw.Write(wps);
            }
        }

        public override void readTrack(string filename, Track dstTrack) {
            dstTrack.FileName = filename;
            using(StreamReader sr = new StreamReader(filename, Encoding.UTF8)) {
                // The header line is read only to skip it.
                string header=sr.ReadLine();
                while(true) {
                    string line = sr.ReadLine();
                    if(line == null) break;
                    string[] parts=line.Split(SepChar);
                    if(parts.Length>=6) {
                        double lat=ConvertEx.ToDouble(parts[0]);
                        double lon=ConvertEx.ToDouble(parts[1]);
                        // An empty or blank altitude field gives 0.
                        double alt=parts[2].Trim()=="" ? 0 : ConvertEx.ToDouble(parts[2]);
                        String nam=parts[5].Trim();
                        // Strips one leading and one trailing quote, undoing the quoting done in
                        // writeTrack.
                        if(nam.StartsWith("\"")) nam=nam.Substring(1);
                        if(nam.EndsWith("\"")) nam=nam.Substring(0, nam.Length-1);
                        TrackPoint tp=new TrackPoint(lat, lon, alt);
                        if(nam.Length>0) tp.Name=nam;
                        dstTrack.addTrackPoint(tp);
                    }
                }
            }
        }
        public override FileFormat.eFileFormats getFormat() {
            return FileFormat.eFileFormats.CSV;
        }
    }
}

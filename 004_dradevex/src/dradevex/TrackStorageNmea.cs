/*
 * Reads a text log into a track, one point per line that carries a "LOC:" marker; writing is not
 * supported and throws. The text before the marker is parsed as the timestamp. The text after it
 * is handed to ParameterHash for lat, lon and alt, each defaulting to 0. Lines without the marker
 * give null and are skipped.
 */
using System;
using System.IO;
using System.Text;

namespace dradevex {

    public class TrackStorageNmea : TrackStorageBase {

        public override void writeTrack(Track trk, string filename) {
            throw new Exception("Not supported!");
        }

        public override void readTrack(string filename, Track dstTrack) {
            dstTrack.FileName = filename;
            using(StreamReader sr = new StreamReader(filename, Encoding.ASCII)) {
                while(true) {
                    string line = sr.ReadLine();
                    if(line == null) break;
                    TrackPoint p = createTrackPoint(line);
                    if(p != null) dstTrack.addTrackPoint(p);
                }
            }
        }

        public override FileFormat.eFileFormats getFormat() {
            return FileFormat.eFileFormats.NMEA;
        }

        private static TrackPoint createTrackPoint(string line) {
            int idx = line.IndexOf("LOC:");
            // idx must be greater than 0, so a marker at the very start of the line is treated the
            // same as a missing one.
            if(idx > 0) {
                // Stops one character before the marker, dropping the separator such as a space.
                string date=line.Substring(0, idx-1);
                string val=line.Substring(idx+4).Trim();
                ParameterHash ph = new ParameterHash(val);
                double lat=ph.GetDouble("lat", 0);
                double lon=ph.GetDouble("lon", 0);
                double alt=ph.GetDouble("alt", 0);
                TrackPoint tp=new TrackPoint(lat, lon, alt);
                // ParseExact throws if the prefix does not match this pattern, which aborts the
                // whole read.
                tp.TimeStamp=DateTime.ParseExact(date, "dd.MM.yyyy HH:mm:ss", null);
                return tp;
            }
            return null;
        }
    }
}

using System.IO;
using System.Text;

namespace dradevex {
    /// <summary>
    /// ape@map track (.trk): a "[track]" (or "[points]") line, then one point a line in
    /// TrackPoint's text form "(lat,lon[,alt[,seconds since 1970]])[;name]".
    /// </summary>
    public class TrackStorageTrk : TrackStorageBase {
        public override void readTrack(string filename, Track dstTrack) {
            dstTrack.FileName = filename;
            foreach(string raw in File.ReadAllLines(filename, Encoding.UTF8)) {
                string line = raw.Trim();
                if(line.Length > 0 && !line.StartsWith("[")) dstTrack.addTrackPoint(new TrackPoint(line));
            }
        }

        public override void writeTrack(Track trk, string filename) {
            using(StreamWriter sw = new StreamWriter(filename, false, new UTF8Encoding(false))) {
                sw.WriteLine("[track]");
                for(int i = 0; i < trk.getTrackPointCount(); i++) sw.WriteLine(trk.getTrackPoint(i).toString());
            }
        }

        public override FileFormat.eFileFormats getFormat() {
            return FileFormat.eFileFormats.APEMAP_TRK;
        }
    }
}

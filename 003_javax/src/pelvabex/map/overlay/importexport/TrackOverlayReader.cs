using System.IO;
using dradevex;
using pelvabex.util;

namespace pelvabex.map.overlay.importexport
{
    /// <summary>
    /// Reads a track file through its track storage: each run of unnamed points up to a new
    /// segment is one line overlay, all named points together one waypoint overlay.
    /// </summary>
    public class TrackOverlayReader : IOverlayReader
    {
        private string mFile;

        public TrackOverlayReader(string file)
        {
            mFile = file;
        }

        public VectorNS<AOverlay> readOverlays()
        {
            Track trk = new Track();
            trk.load(mFile);
            string name = Path.GetFileNameWithoutExtension(mFile);
            VectorNS<AOverlay> result = new VectorNS<AOverlay>();
            OverlayWaypoints waypoints = new OverlayWaypoints(name);
            AOverlay line = null;
            for (int i = 0; i < trk.getTrackPointCount(); i++)
            {
                TrackPoint p = trk.getTrackPoint(i);
                if (p.isNewSegment())
                {
                    line = null;
                }
                else if (p.isPoi())
                {
                    waypoints.Points.addTrackPoint(p);
                }
                else
                {
                    if (line == null)
                    {
                        line = new OverlayLine(name);
                        result.addElement(line);
                    }
                    line.Points.addTrackPoint(p);
                }
            }
            if (waypoints.Points.getTrackPointCount() > 0)
            {
                result.addElement(waypoints);
            }
            return result;
        }
    }
}

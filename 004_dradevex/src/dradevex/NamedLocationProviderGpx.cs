/*
 * Reads a GPX file and returns the points of each of its tracks, one point per moveNext call, as
 * named locations. A cursor made of the current track, its index and the point index moves through
 * the tracks in order. moveNext recurses past finished or empty tracks and returns null once no
 * tracks are left. reset reopens the file and starts the cursor again.
 */
namespace dradevex {
    using System;

    public class NamedLocationProviderGpx : INamedLocationProvider, IDisposable {
        public NamedLocationProviderGpx(String file) {
            mFileName = file;
            reset();
        }

        public void Dispose() {
            if (mGpxTrackCollection != null) {
                // Clearing the current track makes the next moveNext load a track from the new
                // collection instead of a stale one.
                mGpxTrack = null;
                mGpxTrackCollection.Dispose();
            }
        }

        public void reset() {
            // On the constructor's call the collection is still null, so nothing is released.
            Dispose();

            mGpxTrackNr = 0;
            mGpxTrackPointNr = 0;

            mGpxTrackCollection = new GpxTrackCollectionRaw(mFileName);
        }

        public INamedLocation moveNext() {
            if (mGpxTrack == null) {
                if (mGpxTrackNr >= mGpxTrackCollection.getTrackCount()) {
                    return null;
                } else {
                    mGpxTrack = mGpxTrackCollection.getTrack(mGpxTrackNr);
                    ++mGpxTrackNr;
                    mGpxTrackPointNr = 0;

                    // Recursing returns the new track's first point, or moves on if it has none.
                    // For example, with tracks of 0 and 2 points, the first call loads track 0,
                    // clears it, loads track 1 and returns its point 0.
                    return moveNext();
                }
            } else if (mGpxTrackPointNr >= mGpxTrack.getTrackPointCount()) {
                mGpxTrack = null;
                return moveNext();
            } else {
                GpxTrackPointRaw current = mGpxTrack.getTrackPoint(mGpxTrackPointNr);
                ++mGpxTrackPointNr;

                Coordinate c = new Coordinate(current.getLatStr(),
                                              current.getLonStr(),
                                              current.getAltStr());

                // Name and description are the same text. A name " Peak " with cc "X" gives "Peak
                // (X)".
                String description = current.getNameStr().Trim() + " (" + current.getCcStr() + ")";
                String name = description;

                return new NamedLocation(c, description, name);
            }
        }

        private String mFileName;

        private GpxTrackCollectionRaw mGpxTrackCollection;

        private GpxTrackRaw mGpxTrack = null;
        private int mGpxTrackNr = 0;
        private int mGpxTrackPointNr = 0;

        public static String getPluginDescription() {
            return "GPX Format";
        }

        public static String[] getPluginFileExtentions() {
            String[] exts = { "xml", "gpx" };
            return exts;
        }
    }
}

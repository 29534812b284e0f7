/*
 * Keeps the track points in order and hands load and save to the ITrackStorage that
 * TrackStorageFactory picks for the file's format. FileFormat.getFormat gets false when reading
 * and true when writing.
 */
using System;
using System.Collections.Generic;

namespace dradevex
{
    /// <summary>The points of one track, read and written through the track storage of the file's format.</summary>
    public class Track
    {
        public string FileName;
        private List<TrackPoint> mPoints = new List<TrackPoint>();

        public int getTrackPointCount() { return mPoints.Count; }
        public TrackPoint getTrackPoint(int index) { return mPoints[index]; }
        public void addTrackPoint(TrackPoint point) { mPoints.Add(point); }

        public void load(string file)
        {
            getStorage(FileFormat.getFormat(file, false), file).readTrack(file, this);
        }

        public void save(string file, bool noHeightMeters)
        {
            ITrackStorage storage = getStorage(FileFormat.getFormat(file, true), file);
            storage.setProperty(TrackStoragePropertyName.PropertyNoHeightMeters, noHeightMeters ? "true" : "false");
            storage.writeTrack(this, file);
            // Set only after writeTrack returns, so a failed write keeps the old file name.
            FileName = file;
        }

        private static ITrackStorage getStorage(FileFormat.eFileFormats format, string file)
        {
            ITrackStorage storage = TrackStorageFactory.createStorage(format);
            // Formats that createStorage returns null for end in this exception instead of a null
            // reference.
            if (storage == null)
            {
                throw new Exception("Unknown track format: \"" + file + "\"");
            }
            return storage;
        }
    }
}

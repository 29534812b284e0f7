/*
 * A track file format that writes a track, reads into a given track, keeps string properties and
 * reports its format.
 */
namespace dradevex
{
    public interface ITrackStorage
    {
        void writeTrack(Track trk, string filename);

        void readTrack(string filename, Track dstTrack);

        void setProperty(TrackStoragePropertyName param, string value);

        string getProperty(TrackStoragePropertyName param);

        FileFormat.eFileFormats getFormat();
    }

}

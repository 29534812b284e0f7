/*
 * Maps file formats to their storage classes and describes track extensions for file dialogs. The
 * extension table is kept separately from the format switch, so a format and an extension are
 * listed independently.
 */
using System;
using System.Text;
using System.Linq;
using dradevex;
using System.IO;

namespace dradevex {
  public class FileExtentionMetainfo {
    public string Extention { get; private set; }
    public string Description { get; private set; }
    public FileExtentionMetainfo(string ext, string description) {
      Extention = ext;
      Description = description;
    }
  }
  public class TrackStorageFactory {

    /// <summary>
    /// Returns null for any format not handled below; Track.getStorage turns that null into an
    /// exception.
    /// </summary>
    public static ITrackStorage createStorage(FileFormat.eFileFormats format) {
      switch( format ) {
        case FileFormat.eFileFormats.OVL:
          return new TrackStorageOvl();
        case FileFormat.eFileFormats.KML:
          return new TrackStorageKml();
        case FileFormat.eFileFormats.GPX:
          return new TrackStorageGpx();
        case FileFormat.eFileFormats.CSV:
          return new TrackStorageCsv();
        case FileFormat.eFileFormats.NMEA:
          return new TrackStorageNmea();
        case FileFormat.eFileFormats.APEMAP_TRK:
          return new TrackStorageTrk();
      }
      return null;
    }

    public static FileExtentionMetainfo[] getTrackExtentions() {
      return new FileExtentionMetainfo[] {
        new FileExtentionMetainfo("trk", "ape@map Track"),
        new FileExtentionMetainfo("gpx", "GPX Track"),
        new FileExtentionMetainfo("ovl", "Ascii Overlay"),
        new FileExtentionMetainfo("kml", "Google KML Datei"),
        new FileExtentionMetainfo("tk",  "Kompass Track"),
        };
    }


    public static bool isKnownTrackEtention(string ext) {
      // Accepts a file name, ".gpx" or "gpx". E.g. "a/b.GPX" becomes ".GPX", then "GPX", then
      // "gpx".
      if( ext.IndexOf(".") >= 0 ) ext = Path.GetExtension(ext);
      if( ext.startsWith(".") ) ext = ext.substring(1);
      ext = ext.ToLower();
      // The comparison runs after lowering the input, so table entries must be lowercase to match.
      return getTrackExtentions().Any(elem => elem.Extention == ext);
    }

    /// <summary>
    /// Builds a file-dialog filter of description and pattern pairs joined by "|", e.g.
    /// "All(*.*)|*.*|ape@map Track (*.trk)|*.trk|...".
    /// </summary>
    public static string getTrackExtentionsStr(bool includeAll) {
      StringBuilder sb = new StringBuilder();
      if( includeAll )
        sb.Append("All(*.*)|*.*");
      foreach( var ext in getTrackExtentions()) {
        // A separator goes only between pairs, so without includeAll the string starts directly
        // with the first description.
        if( sb.Length > 0 ) sb.Append("|");
        sb.Append(ext.Description + " (*." + ext.Extention + ")|*." + ext.Extention);
      }

      return sb.ToString();
    }
  }


}

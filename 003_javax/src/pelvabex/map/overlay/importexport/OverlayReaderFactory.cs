using System;
using dradevex;

namespace pelvabex.map.overlay.importexport
{
    public class OverlayReaderFactory
    {
        /// <summary>
        /// A reader for the track file at url ("file://" + path), or null when its format has no
        /// track storage. context is not used.
        /// </summary>
        public static IOverlayReader createOverlayReader(string url, object context)
        {
            string file = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            if (TrackStorageFactory.createStorage(FileFormat.getFormat(file, false)) == null)
            {
                return null;
            }
            return new TrackOverlayReader(file);
        }
    }
}

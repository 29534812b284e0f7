/*
 * Joins the overlays of several readers into one list, keeping both the reader order and each
 * reader's own order. An exception from any readOverlays call leaves the loop, and nothing is
 * returned.
 */
using pelvabex.util;

namespace pelvabex.map.overlay.importexport
{
    public class OverlayReaderUtil
    {
        /// <summary>All overlays of all readers, in order. listener is not used.</summary>
        public static VectorNS<AOverlay> getAllOverlaysFromReader(IOverlayReader[] readers, object listener)
        {
            VectorNS<AOverlay> all = new VectorNS<AOverlay>();
            foreach (IOverlayReader reader in readers)
            {
                foreach (AOverlay overlay in reader.readOverlays())
                {
                    all.addElement(overlay);
                }
            }
            return all;
        }
    }
}

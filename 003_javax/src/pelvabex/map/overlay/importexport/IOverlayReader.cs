using pelvabex.util;

namespace pelvabex.map.overlay.importexport
{
    public interface IOverlayReader
    {
        /// <summary>Reads all overlays of the source; throws when it can't be read.</summary>
        VectorNS<AOverlay> readOverlays();
    }
}

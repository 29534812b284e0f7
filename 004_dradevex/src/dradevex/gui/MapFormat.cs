/*
 * Nests the two image compressions, JPEG and PNG, as an enum.
 */
namespace dradevex.gui
{
    public class MapFormat
    {
        public enum Compression_t { eJpeg, ePng }
    }
}

/*
 * Pairs a compression kind with a quality value and converts the compression kind to and from its
 * text form.
 */
using System;
using dradevex.gui;

namespace dradevex.gui {

    /// <summary>Type of the map-gfx as sent to the device.</summary>
    public struct MapFormat_t {
        public MapFormat.Compression_t Compression;
        public int Quality;

        public string CompressionStr {
            get {
                return comp2str(Compression);
            }
        }

        /// <summary>
        /// Only ePng maps to "png"; every other value falls through to "jpeg".
        /// </summary>
        public static string comp2str(MapFormat.Compression_t c) {
            switch(c) {
                case MapFormat.Compression_t.ePng:
                    return "png";
                default:
                    return "jpeg";
            }
        }
        /// <summary>
        /// The comparison is exact and case-sensitive: "png" gives ePng, and anything else,
        /// including "PNG" or null, gives eJpeg. So str2comp(comp2str(c)) returns c for ePng and
        /// eJpeg.
        /// </summary>
        public static MapFormat.Compression_t str2comp(string str) {
            if(str=="png")
                return MapFormat.Compression_t.ePng;
            else
                return MapFormat.Compression_t.eJpeg;
        }

    }

}

// ReSharper disable once CheckNamespace
namespace valderen.microedition.lcdui
{
    using javax.microedition.lcdui;

    public class ImageEx
    {
        /// <summary>
        /// Hands the whole stream to Image.createImage and returns the image it produces.
        /// </summary>
        public static Image createImageSubSample(java.io.InputStream
                        @in, int samples)
        {
            return javax.microedition.lcdui.Image.createImage(@in);
        }

        public static void createMipMapBitmaps(Image image) { }
    }
}

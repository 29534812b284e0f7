/*
 * Declares image extensions: a gray image, an alpha support check, and recycling.
 */
using javax.microedition.lcdui;

namespace valderen.microedition.lcdui
{
    public interface IImageEx
    { 
        Image getGrayImage();
        bool isAlphaSupported();
        void recycle( bool enforceGuiThread );
    }
}

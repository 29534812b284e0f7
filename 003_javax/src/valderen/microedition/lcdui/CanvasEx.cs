/*
 * Declares canvas extensions: frame use, foreground and background views, and pointer speed
 * reporting alongside a supportsSpeed check.
 */
namespace valderen.microedition.lcdui
{
    public interface CanvasEx
    {
        void useFrames( bool use );
        bool setFgView( object view );
        bool setBgView( object view );
        bool hasBgView();
        bool supportsSpeed();
        float pointerXSpeed();
        float pointerYSpeed();
    }
}

/*
 * Declares a view that can be shown and hidden, with an optional move animation, a single event
 * listener, and repaint requests for a region, the whole view, serial repainting or pending
 * repaints.
 */
using javax.microedition.lcdui;

namespace valderen.microedition.lcdui
{
    public interface ICanvasView
    {
        void showView();
        void hideView();
        bool setMoveInOutAnimation( int animationHeight );
        void setEventListener( ICanvasViewEventListener listener );
        bool isViewShown();
        bool isViewCurrent();
        void repaint( int x, int y, int width, int height );
        void repaint();
        void repaintSerially();
        void serviceRepaints();
    }
}

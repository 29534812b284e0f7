/*
 * Lets a Component act as a map overlay. It draws the component through a lcdui Graphics wrapper
 * and passes only press and release events to it. It asks the context surface to redraw when the
 * component reports that it handled an event. Clicks, moves and enter or leave events are always
 * reported as unhandled.
 */
using System.Drawing;

namespace dradevex.gui
{
    public class Overlay2ComponentAdapter : IOverlay
    {
        private pelvabex.gui.Component mComponent;
        private OverlayContext mContext;

        public Overlay2ComponentAdapter(pelvabex.gui.Component component)
        {
            mComponent = component;
        }

        /// <summary>
        /// Anti-aliasing is switched on only while the component draws, then the caller's mode is
        /// restored. The wrapper is disposed before the method returns.
        /// </summary>
        public void draw(Graphics gr)
        {
            using (var graphics = new javax.microedition.lcdui.Graphics(gr))
            {
                var oldSmoothingMode = gr.SmoothingMode;
                gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                mComponent.draw(graphics);

                gr.SmoothingMode = oldSmoothingMode;
            }
        }

        /// <summary>
        /// Until this is called, handled touches still reach the component but no redraw is
        /// requested.
        /// </summary>
        public void setContext(OverlayContext context)
        {
            mContext = context;
        }

        public void setView(System.Drawing.Point origin, System.Drawing.Size size)
        {
        }

        /// <summary>
        /// Claims every point, so the adapter is offered all touches wherever they land.
        /// </summary>
        public bool isPointWithinOverlay(Point pt)
        {
            return true;
        }
        public bool onMouseClick(int x, int y)
        {
            return false;
        }
        public bool onMouseDoubleClick(int x, int y)
        {
            return false;
        }
        public bool onMouseMove(MouseMoveEventArgs args)
        {
            return false;
        }
        /// <summary>
        /// Coordinates go to the component unchanged. A redraw happens only when pointerPressed
        /// returns true and a context is set.
        /// </summary>
        public bool onMouseDown(MouseEventArgsEx args)
        {
            bool result = mComponent.pointerPressed(args.X, args.Y);
            if (result && mContext != null)
            {
                mContext.Surface.redraw();
            }

            return result;
        }
        public bool onMouseUp(MouseEventArgsEx args)
        {
            bool result = mComponent.pointerReleased(args.X, args.Y);
            if (result && mContext != null)
            {
                mContext.Surface.redraw();
            }

            return result;
        }
        public bool onMouseEnter()
        {
            return false;
        }
        public bool onMouseLeave()
        {
            return false;
        }

    }
}

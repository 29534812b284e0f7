/*
 * Draws the collection's overlays in four passes grouped by selected and mouse-over state, so
 * later passes paint over earlier ones.
 */
using System.Drawing;

namespace dradevex.gui {
    public class SelectableRectangleOverlayCollection: OverlayCollection {
        private void drawOverlays(Graphics gr, bool selected, bool mouseOver) {
            foreach(SelectableRectangleOverlay o in this.Overlays) {
                if (o.Selected == selected && o.MouseOver == mouseOver) {
                    o.draw(gr);
                }
            }
        }

        /// <summary>
        /// Plain overlays go first and hovered-and-selected ones last; each overlay matches only
        /// one pass.
        /// </summary>
        public override void draw(Graphics gr) {
            drawOverlays(gr, false, false);
            drawOverlays(gr, true, false);
            drawOverlays(gr, false, true);
            drawOverlays(gr, true, true);
        }
    }
}

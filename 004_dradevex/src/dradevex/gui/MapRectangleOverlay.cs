/*
 * Draws a map area's rectangle on the map view, blue-tinted on hover and green when selected.
 * While the mouse is over it, the map's name is shown at the top left. A double-click inside the
 * rectangle raises Fired and reports the click as handled.
 */
using System.Drawing;
using dradevex.map;

namespace dradevex.gui {
    /// <summary>
    ///     Mouse Over and show name.
    /// </summary>
    public class MapRectangleOverlay : ContentOverlay {
        public double DiagonaleMeters { get; set; } = 0;

        public MapEntry Map { get; private set; }

        public MapRectangleOverlay(MapEntry mapEntry)
            : base(mapEntry.TopLeft, mapEntry.BottomRight, "", mapEntry.Name) {
            Map = mapEntry;
            // The diagonal is the distance between the two corner world positions, computed once
            // when the overlay is created.
            DiagonaleMeters = TopLeft.WorldPos.distance(BottomRight.WorldPos);
            StyleMouseOver = new RectangleStyle {
                FillBrush = new SolidBrush(Color.FromArgb(25, 0, 0, 100)), BorderPen = new Pen(Color.FromArgb(255, 0, 0, 255), 3)
            };
            StyleSelected = new RectangleStyle {
                FillBrush = new SolidBrush(Color.FromArgb(40, 0, 200, 0)), BorderPen = new Pen(Color.FromArgb(255, 0, 200, 0), 3)
            };
        }

        public override void draw(Graphics gr) {
            base.draw(gr);

            if (MouseOver) drawRectangleWithTextTopLeft(gr, Map.Name);
        }

        // user clicked
        public override bool onMouseDoubleClick(int x, int y) {
            // Clicks outside the rectangle return false, so the caller knows this overlay did not
            // handle them.
            if (isPointWithinOverlay(new Point(x, y))) {
                if (Fired != null) Fired(this);
                return true;
            }
            return false;
        }
    }
}

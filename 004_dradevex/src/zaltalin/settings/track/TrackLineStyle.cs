/*
 * Holds user-editable track-line settings (colour, width limited to 1–20, dotted) that a property
 * view can show through Configurable attributes. It builds a cached Pen from them on first use.
 * The property view's change callback drops the cache so the next Pen read reflects the new
 * values.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using zaltalin.Gui.property;

namespace zaltalin.settings.track {
    /**
     * Configuration pattern for track lines.
     */
    public class TrackLineStyle : IPropertyViewChanged {
        [Configurable(Name = "Farbe")]
        public Color Color { get; set; }

        [ConfigurableConstraintRange(1, 20)]
        [Configurable(Name = "Strichstärke")]
        public int PenSize { get; set; }

        [Configurable(Name = "Strichliert")]
        public bool Dotted { get; set; }

        public TrackLineStyle(Color col, int size, bool dotted) {
            Color = col;
            PenSize = size;
            Dotted = dotted;
        }

        private Pen pen;

        /// <summary>
        /// Built once and then reused. It has round caps and joins, and a dotted style uses the
        /// dash pattern {1,1}, whose dash and gap lengths are multiples of the pen width.
        /// </summary>
        public Pen Pen {
            get {
                if (pen == null) {
                    pen = new Pen(Color, PenSize);
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;
                    pen.LineJoin = LineJoin.Round;
                    if (Dotted) {
                        pen.DashCap = DashCap.Round;
                        pen.DashPattern = new float[] {1f,1f};
                    }


                }

                return pen;
            }
        }

        public void PropertyValueChanged(object instance, PropertyInfo pi) {
            // Only this callback clears the cache. Setting Color, PenSize or Dotted directly in
            // code leaves the old Pen in use.
            pen = null;
        }
    }
}

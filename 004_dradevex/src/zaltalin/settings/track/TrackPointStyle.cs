/*
 * A fill style for track points whose diameter the user can set between 0 and 20. Each point is
 * drawn as a filled circle centred on the given pixel.
 */
using System.Drawing;
using zaltalin.map;
using zaltalin.Gui.property;

namespace zaltalin.settings.track {
    public class TrackPointStyle : FillStyle, IPropertyViewChanged {
        [Configurable(Name = "Größe")]
        [ConfigurableConstraintRange(0, 20)]
        public int Size { get; set; }

        public TrackPointStyle(Color col, int size) : base(col) => Size = size;

        // ---

        public void draw(Graphics gr, Point p) {
            // Integer halving centres the box: for Size 5 at (100,100) it starts at (98,98) and is
            // 5×5.
            gr.FillEllipse(Brush, p.X - Size / 2, p.Y - Size / 2, Size, Size);
        }
    }
}

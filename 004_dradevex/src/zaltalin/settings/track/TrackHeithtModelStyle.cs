/*
 * Pairs a TrackLineStyle for the track line with a FillStyle for the area under it; the
 * Configurable attributes give each its display name.
 */
using zaltalin.Gui.property;

namespace zaltalin.settings.track
{
    public class TrackHeithtModelStyle
    {
        [Configurable(Name = "Track Linie")]
        public TrackLineStyle Line { get; set; }
        
        [Configurable(Name = "Füllung unter der Linie")]
        public zaltalin.map.FillStyle FillStyle { get; set; }

        public TrackHeithtModelStyle(TrackLineStyle lineStyle, zaltalin.map.FillStyle fillStyle)
        {
            Line = lineStyle;
            this.FillStyle = fillStyle;
        }

    }
}

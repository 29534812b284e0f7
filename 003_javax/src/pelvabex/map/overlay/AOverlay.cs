using dradevex;

namespace pelvabex.map.overlay
{
    /// <summary>
    /// One overlay read from a file: a track or route (a line through its points) or a set of
    /// waypoints.
    /// </summary>
    public abstract class AOverlay
    {
        public string Name { get; private set; }
        public Track Points { get; private set; }

        protected AOverlay(string name)
        {
            Name = name;
            Points = new Track();
        }
    }

    /// <summary>A track or route: its points joined in order.</summary>
    public class OverlayLine : AOverlay
    {
        public OverlayLine(string name) : base(name) { }
    }

    /// <summary>Named single points (waypoints).</summary>
    public class OverlayWaypoints : AOverlay
    {
        public OverlayWaypoints(string name) : base(name) { }
    }
}

/*
 * Groups the line and point styles used to draw a track; each property is shown in the property
 * editor under its display name.
 */
using zaltalin.Gui.property;

namespace zaltalin.settings.track
{
	public class TrackStyle
	{
		[Configurable(Name="Track Linie")]
		public TrackLineStyle Line { get; set; }
		[Configurable(Name="Track Linie zwischen Segmenten")]
		public TrackLineStyle LineBetweenSegment { get; set; }
		[Configurable(Name="Punkte")]
		public TrackPointStyle Points { get; set; }
		[Configurable(Name="Punkt markiert")]
		public TrackPointStyle PointsSelected { get; set; }

		/// <summary>
		/// The arguments are stored exactly as given, with no null checks.
		/// </summary>
		public TrackStyle(TrackLineStyle lineStyle, TrackLineStyle lineStyleBetweenSegments, TrackPointStyle points, TrackPointStyle pointSelected)
		{
			Line = lineStyle;
			LineBetweenSegment = lineStyleBetweenSegments;
			Points = points;
			PointsSelected = pointSelected;
		}
	}

}

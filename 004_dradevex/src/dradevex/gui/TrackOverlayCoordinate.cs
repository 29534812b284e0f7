/*
 * Wraps an overlay coordinate with optional text that marks it as a segment break or a point of
 * interest, and draws it shifted by an origin.
 */
using System.Drawing;
namespace dradevex.gui{
	public class TrackOverlayCoordinate:OverlayCoordinate{
		public string PoiText { get; set; }
		public bool isNewSegment() {
			return PoiText != null && PoiText == TrackPoint.CmdNewSegment;
		}
		public bool isPoi() {
			// Null text means a plain track point, neither a break nor a point of interest.
			return PoiText != null && !isNewSegment();
		}
		public void draw(Graphics gr, zaltalin.settings.track.TrackStyle style, Point origin, bool selected) {
			Point a;
			Point p = ImagePos;
			a = new Point(p.X - origin.X, ImagePos.Y - origin.Y);
			if (selected) style.PointsSelected.draw(gr, a);
			else style.Points.draw(gr, a);
		}
		public override string ToString() {
			return base.ToString() + " " + PoiText;
		}
	}
}

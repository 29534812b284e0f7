/*
 * Converts a dradevex coordinate, which must be a WorldCoordinate, to pelvabex form, narrowing
 * altitude to float.
 */
using dradevex;

namespace valderen.location
{
	public static class CoordinateEx
	{
		public static pelvabex.location.Coordinate toCoordinateMe(this dradevex.Coordinate coord)
		{
			return new pelvabex.location.Coordinate(((WorldCoordinate)coord).Latitude,((WorldCoordinate)coord).Longitude,(float)coord.Altitude);
		}
	}
}

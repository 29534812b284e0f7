/*
 * Stands in for the main object of the J2ME map application that hosts TrackStatisticControl (that
 * application isn't here): one map view, which holds the current track and the current position.
 */
using pelvabex.location;
using TileViewTest;

namespace pelvabex.apps.common
{
	public interface ITrack
	{
		int getTrackPointCount();
		Coordinate getTrackPoint(int index);
		/// <summary>Milliseconds since 1970, 0 if the point has no time.</summary>
		long getTrackPointTime(int index);
	}

	public interface IMap
	{
		Coordinate getLocation();
	}

	public class Application
	{
		private static readonly Application sInstance = new Application();
		private readonly MapView mMapView = new MapView();

		public static Application getInstance() { return sInstance; }

		public ITrack getTrack() { return mMapView; }

		public IMap getMap() { return mMapView; }
	}
}

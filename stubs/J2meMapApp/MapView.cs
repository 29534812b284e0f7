/*
 * Stands in for the map view of the J2ME map application that hosts TrackStatisticControl (that
 * application isn't here): the track read from a file by the track storage (dradevex.Track, any
 * format it reads) and the current position, which the statistics follow when it moves.
 */
using System;
using System.Collections.Generic;
using pelvabex.apps.common;
using pelvabex.location;
using pelvabex.statistic;

namespace TileViewTest
{
	public class MapView : ITrack, IMap
	{
		private class Point
		{
			public Coordinate mCoordinate;
			public long mTime;
		}

		private static readonly DateTime Epoch = new DateTime(1970, 1, 1);
		private string mFile;
		private Point[] mPoints = new Point[0];
		private Coordinate mLocation;

		public void loadTrack(string file)
		{
			mFile = file;
			initTrack();
		}

		/// <summary>Reads the track file again (it may have changed since).</summary>
		public void initTrack()
		{
			if (mFile == null) return;
			dradevex.Track track = new dradevex.Track();
			track.load(mFile);
			List<Point> points = new List<Point>();
			for (int i = 0; i < track.getTrackPointCount(); i++)
			{
				dradevex.TrackPoint p = track.getTrackPoint(i);
				if (p.isNewSegment()) continue;
				double alt = p.getAltitude();
				points.Add(new Point {
					mCoordinate = new Coordinate(p.getLatitude(), p.getLongitude(), alt == dradevex.Coordinate.NOT_SET_F ? float.NaN : (float)alt),
					mTime = p.TimeStamp.Ticks == 0 ? 0 : (long)(p.TimeStamp - Epoch).TotalMilliseconds });
			}
			mPoints = points.ToArray();
		}

		public int getTrackPointCount() { return mPoints.Length; }
		public Coordinate getTrackPoint(int index) { return mPoints[index].mCoordinate; }
		public long getTrackPointTime(int index) { return mPoints[index].mTime; }

		public Coordinate getLocation() { return mLocation; }

		/// <summary>The position moved (as a GPS fix would move it): the statistics follow.</summary>
		public void setLocation(Coordinate location)
		{
			mLocation = location;
			StatisticProvider.getInstance().update(location);
		}
	}
}

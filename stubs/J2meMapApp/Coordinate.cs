/*
 * Stands in for the coordinate of the J2ME map application that hosts TrackStatisticControl (that
 * application isn't here): latitude and longitude in degrees, altitude in metres (NaN if unknown).
 */
using System;

namespace pelvabex.location
{
	public class Coordinate
	{
		private readonly double mLatitude, mLongitude;
		private readonly float mAltitude;

		public Coordinate(double latitude, double longitude, float altitude)
		{
			mLatitude = latitude;
			mLongitude = longitude;
			mAltitude = altitude;
		}

		public double getLatitude() { return mLatitude; }
		public double getLongitude() { return mLongitude; }
		public float getAltitude() { return mAltitude; }

		/// <summary>Great-circle distance in metres (haversine on a sphere of 6371 km).</summary>
		public double distance(Coordinate to)
		{
			double rad = Math.PI / 180;
			double dLat = (to.mLatitude - mLatitude) * rad, dLon = (to.mLongitude - mLongitude) * rad;
			double a = Math.Pow(Math.Sin(dLat / 2), 2)
				+ Math.Cos(mLatitude * rad) * Math.Cos(to.mLatitude * rad) * Math.Pow(Math.Sin(dLon / 2), 2);
			return 2 * 6371000 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
		}
	}
}

/*
 * The statistics of the map application's current track: length, duration, average speed, ascent,
 * descent and highest point from the track's points, and from the current position (the nearest
 * track point) the distance done, the distance and the ascent still to go.
 */
using System;
using System.Globalization;
using System.IO;
using javax.microedition.lcdui;
using pelvabex.apps.common;
using pelvabex.location;

namespace pelvabex.statistic
{
	/// <summary>
	/// A single shared instance. initTrack builds cumulative distance and ascent arrays per point,
	/// and update finds the position's nearest point in them. Each value notifies its listener only
	/// when its number actually changes.
	/// </summary>
	public class StatisticProvider : IStatisticProvider
	{
		public const int CATEGORY_TRACK = 2;

		private static StatisticProvider sInstance;

		/// <summary>Hash of the track points the values were computed from; 0 makes initTrack compute them again.</summary>
		public int mTrackHash = 0;

		private Coordinate mLocation;
		/// <summary>
		/// initTrack replaces this as a whole. update reads it through a local, so it always sees
		/// one matching set of arrays.
		/// </summary>
		private TrackData mData = new TrackData();
		private readonly Value mLength, mDuration, mSpeed, mUp, mDown, mHighest, mDone, mToGo, mUpToGo;
		private readonly object[] mTrackValues;

		/// <summary>
		/// mDistance[i] and mAscent[i] are running totals from point 0 to point i; mTotal and
		/// mTotalAscent equal the last of them.
		/// </summary>
		private class TrackData
		{
			public Coordinate[] mPoints = new Coordinate[0];
			public double[] mDistance = new double[0];
			public double[] mAscent = new double[0];
			public double mTotal, mTotalAscent;
			public bool mHasAltitude;
		}

		private enum Kind { Distance, Duration, Speed, Altitude }

		private class Value : AStatisticValue
		{
			private readonly Kind mKind;
			/// <summary>
			/// NaN means unknown and is shown as "-".
			/// </summary>
			private double mValue = double.NaN;

			public Value(Kind kind, string name, string description, Image icon)
				: base(CATEGORY_TRACK, name, description, icon)
			{
				mKind = kind;
			}

			public void set(double value)
			{
				// Equals treats NaN as equal to NaN, unlike ==, so setting NaN again sends no
				// notice.
				if (value.Equals(mValue)) return;
				mValue = value;
				valueChanged();
			}

			public override string getFromatedValue()
			{
				if (double.IsNaN(mValue)) return "-";
				CultureInfo ci = CultureInfo.InvariantCulture;
				switch (mKind)
				{
					case Kind.Distance:
						// For example, 950 gives "950 m" and 1234.5 gives "1.23 km".
						return mValue < 1000 ? mValue.ToString("0", ci) + " m" : (mValue / 1000).ToString("0.00", ci) + " km";
					case Kind.Duration:
						// For example, 3725 s gives "1:02:05". Hours don't wrap at 24, so 90000 s
						// gives "25:00:00".
						TimeSpan span = TimeSpan.FromSeconds(Math.Round(mValue));
						return (int)span.TotalHours + span.ToString("\\:mm\\:ss");
					case Kind.Speed:
						// Converts m/s to km/h, so 2.5 gives "9.0 km/h".
						return (mValue * 3.6).ToString("0.0", ci) + " km/h";
					default:
						return mValue.ToString("0", ci) + " m";
				}
			}
		}

		public static StatisticProvider getInstance()
		{
			// The lock makes concurrent first calls create only one instance.
			lock (typeof(StatisticProvider))
			{
				if (sInstance == null) sInstance = new StatisticProvider();
				return sInstance;
			}
		}

		private StatisticProvider()
		{
			string iconFile = dradevex.util.ImageManager.getImageFolder("statistic.png");
			// With no icon file, every value gets a null icon.
			Image icon = File.Exists(iconFile) ? Image.createImage(iconFile) : null;
			// getStatistcValues returns these same nine objects, in this order.
			mTrackValues = new object[] {
				mLength = new Value(Kind.Distance, "Länge", "Länge des ganzen Tracks", icon),
				mDuration = new Value(Kind.Duration, "Dauer", "Zeit vom ersten bis zum letzten Trackpunkt", icon),
				mSpeed = new Value(Kind.Speed, "Geschwindigkeit", "Durchschnittliche Geschwindigkeit", icon),
				mUp = new Value(Kind.Altitude, "Aufstieg", "Summe aller Anstiege", icon),
				mDown = new Value(Kind.Altitude, "Abstieg", "Summe aller Abstiege", icon),
				mHighest = new Value(Kind.Altitude, "Höchster Punkt", "Größte Höhe des Tracks", icon),
				mDone = new Value(Kind.Distance, "Zurückgelegt", "Strecke vom Start bis zur aktuellen Position", icon),
				mToGo = new Value(Kind.Distance, "Bis zum Ziel", "Strecke von der aktuellen Position bis zum Ende", icon),
				mUpToGo = new Value(Kind.Altitude, "Aufstieg bis Ziel", "Anstiege von der aktuellen Position bis zum Ende", icon),
			};
		}

		public object[] getStatistcValues(int category)
		{
			return category == CATEGORY_TRACK ? mTrackValues : null;
		}

		public void initTrack()
		{
			ITrack track = Application.getInstance().getTrack();
			// Without a track, n is 0, and every value becomes NaN except the unchanged ones.
			int n = track == null ? 0 : track.getTrackPointCount();
			TrackData data = new TrackData { mPoints = new Coordinate[n], mDistance = new double[n], mAscent = new double[n] };
			long[] times = new long[n];
			// Mixes latitude, longitude, altitude and time of every point. If the result equals
			// the stored hash, nothing is recomputed or refreshed.
			int hash = 17;
			for (int i = 0; i < n; i++)
			{
				Coordinate c = data.mPoints[i] = track.getTrackPoint(i);
				times[i] = track.getTrackPointTime(i);
				hash = unchecked(((hash * 31 + c.getLatitude().GetHashCode()) * 31 + c.getLongitude().GetHashCode()) * 31
					+ c.getAltitude().GetHashCode() + times[i].GetHashCode());
			}
			if (hash == mTrackHash) return;

			double descent = 0, highest = double.NaN, lastAlt = double.NaN;
			long first = 0, last = 0;
			for (int i = 0; i < n; i++)
			{
				Coordinate c = data.mPoints[i];
				if (i > 0) data.mTotal += data.mPoints[i - 1].distance(c);
				data.mDistance[i] = data.mTotal;
				float alt = c.getAltitude();
				// Points without altitude are skipped, and the next climb is measured from the
				// last point that had one. For example, altitudes 100, NaN, 130 add 30 to the
				// ascent.
				if (!float.IsNaN(alt))
				{
					if (!double.IsNaN(lastAlt))
					{
						if (alt > lastAlt) data.mTotalAscent += alt - lastAlt;
						else descent += lastAlt - alt;
					}
					lastAlt = alt;
					if (double.IsNaN(highest) || alt > highest) highest = alt;
				}
				data.mAscent[i] = data.mTotalAscent;
				// Times of 0 or less are ignored, so first and last are the first and last
				// positive times.
				if (times[i] > 0)
				{
					if (first == 0) first = times[i];
					last = times[i];
				}
			}
			// Without two distinct times the duration is NaN, which makes the speed NaN too.
			double duration = last > first ? (last - first) / 1000.0 : double.NaN;
			bool hasAlt = data.mHasAltitude = !double.IsNaN(highest);
			mData = data;
			mTrackHash = hash;
			mLength.set(n > 0 ? data.mTotal : double.NaN);
			mDuration.set(duration);
			mSpeed.set(data.mTotal / duration);
			mUp.set(hasAlt ? data.mTotalAscent : double.NaN);
			mDown.set(hasAlt ? descent : double.NaN);
			mHighest.set(highest);
			// Recomputes the position-dependent values against the new arrays using the last known
			// position.
			update(mLocation);
		}

		public void update(Coordinate location)
		{
			mLocation = location;
			TrackData data = mData;
			int nearest = -1;
			double best = double.MaxValue;
			// With a null location the loop doesn't run, so all three position values become NaN.
			for (int i = 0; location != null && i < data.mPoints.Length; i++)
			{
				double d = location.distance(data.mPoints[i]);
				// A strict comparison keeps the earliest of several equally near points.
				if (d < best)
				{
					best = d;
					nearest = i;
				}
			}
			bool found = nearest >= 0;
			mDone.set(found ? data.mDistance[nearest] : double.NaN);
			mToGo.set(found ? data.mTotal - data.mDistance[nearest] : double.NaN);
			// For example, a total ascent of 300 and 120 reached at the nearest point leave 180 to
			// go.
			mUpToGo.set(found && data.mHasAltitude ? data.mTotalAscent - data.mAscent[nearest] : double.NaN);
		}
	}
}

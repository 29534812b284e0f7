using pelvabex.location;

namespace pelvabex.statistic
{
	public interface IStatisticProvider
	{
		/// <summary>The values of one category (StatisticProvider.CATEGORY_*), or null if it has none.</summary>
		object[] getStatistcValues(int category);

		/// <summary>The current position moved: the values that depend on it follow.</summary>
		void update(Coordinate location);

		/// <summary>Computes the track values again if the track's points changed.</summary>
		void initTrack();
	}
}

/*
 * Receives change notices; AStatisticValue.valueChanged passes reason 0.
 */
namespace pelvabex.statistic
{
	public interface IStatisticListener
	{
		void notifyStatisticValueChange(int reason);
	}
}

/*
 * Base for statistic values that have a name, icon and description. Subclasses supply the
 * formatted text and call valueChanged when their value changes, which tells the single registered
 * listener. The category is fixed at construction; name, description and icon are public and can
 * be changed.
 */
using javax.microedition.lcdui;

namespace pelvabex.statistic
{
	/// <summary>One statistic value with its name, icon and description; a listener hears when it changes.</summary>
	public abstract class AStatisticValue
	{
		public string mName;
		public string mDescription;
		public Image mIcon;
		private readonly int mCategory;
		private IStatisticListener mListener;

		protected AStatisticValue(int category, string name, string description, Image icon)
		{
			mCategory = category;
			mName = name;
			mDescription = description;
			mIcon = icon;
		}

		public int getCategory() { return mCategory; }

		public abstract string getFromatedValue();

		public void setListener(IStatisticListener listener) { mListener = listener; }

		public IStatisticListener getListener() { return mListener; }

		public void valueChanged()
		{
			// Copying the listener to a local means a setListener(null) between the check and the
			// call can't cause a call on null.
			IStatisticListener listener = mListener;
			if (listener != null)
			{
				listener.notifyStatisticValueChange(0);
			}
		}
	}
}

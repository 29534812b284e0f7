/*
 * Pairs an Item with an integer weight, which defaults to 1 when none is given.
 */
namespace valderen.microedition.lcdui
{
	using javax.microedition.lcdui;
	
	public class GrouperItem : java.lang.ObjectJava
	{
		public int mWeight;
		public Item mItem;

		public GrouperItem(Item item, int weight)
		{
			mItem = item;
			mWeight = weight;
		}

		public GrouperItem(Item item)
		{
			mItem = item;
			mWeight = 1;
		}
	}
}

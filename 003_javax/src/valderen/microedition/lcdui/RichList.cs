namespace valderen.microedition.lcdui
{
	using javax.microedition.lcdui;

	/// <summary>
	/// A List whose items may bring their own row control (IListItemControlFactory), as the
	/// statistic items do.
	/// </summary>
	public class RichList : List
	{
		public RichList(string title, int type) : base(title, type)
		{
		}

		public int appendEx(ListItem item)
		{
			return append(item);
		}
	}
}

namespace javax.microedition.lcdui
{
    using System;

	/// <summary>
	/// Abstrakte Basisklasse für benutzerdefinierte Elemente.
	/// </summary>
	public abstract class CustomItem : Item
	{
        public CustomItem(String label) 
        {
        }

		public abstract void paint(Graphics g, int w, int h);

		public abstract int getMinContentWidth();

		public abstract int getMinContentHeight();

		public abstract int getPrefContentWidth(int p0);

		public abstract int getPrefContentHeight(int p0);

	}
}

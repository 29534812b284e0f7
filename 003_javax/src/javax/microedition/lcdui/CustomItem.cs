/*
 * Base for items that draw themselves. The constructor creates a Windows Forms panel whose Paint
 * event wraps the system graphics and calls the subclass's paint with the panel's current size.
 */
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
            var panel = new System.Windows.Forms.Panel();
            // This virtual call runs before the subclass constructor body, so the override must
            // not rely on the subclass's own fields.
            panel.Height = getPrefContentHeight(-1);
            // The wrapping Graphics is disposed after each paint.
            panel.Paint += (s, e) => { using (var g = new Graphics(e.Graphics)) paint(g, panel.Width, panel.Height); };
            Control = panel;
        }

		public abstract void paint(Graphics g, int w, int h);

		public abstract int getMinContentWidth();

		public abstract int getMinContentHeight();

		public abstract int getPrefContentWidth(int height);

		public abstract int getPrefContentHeight(int width);

	}
}

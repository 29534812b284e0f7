using System.Drawing;

namespace dradevex.gui
{
	/// <summary>
	/// Zeichenstyle
	/// </summary>
	public class RectangleStyle
	{
		/// <summary>
		/// Brush to use
		/// </summary>
		public Brush FillBrush { get; set; }
		/// <summary>
		/// Pen to use
		/// </summary>
		public Pen BorderPen { get; set; }
		
		/// <summary>
		/// Draw a shape
		/// </summary>
		/// <param name="gr">Graphicsobject</param>
		/// <param name="rect">Rectangular shape to draw</param>
		public void draw(Graphics gr, Rectangle rect)
		{
			if (FillBrush != null)
			{
				gr.FillRectangle(FillBrush, rect);
			}
			if (BorderPen != null)
			{
				gr.DrawRectangle(BorderPen, rect);
			}
		}
		
		/// <summary>
		/// Draws a white text on a background rectangle filled with the fill brush.
		/// </summary>
		/// <param name="gr">Graphicsobject</param>
		/// <param name="fnt">Font to use</param>
		/// <param name="text">Text to draw</param>
		/// <param name="pt">Draw margin</param>
		public void drawText(Graphics gr, Font fnt, string text, Point pt)
		{
			SizeF sz = gr.MeasureString(text, fnt);
			gr.FillRectangle(FillBrush, new Rectangle(pt, new Size((int)sz.Width + 2, (int)sz.Height + 2)));
			gr.DrawString(text, fnt, Brushes.White, new PointF(pt.X + 1, pt.Y + 1));
		}
	}
}

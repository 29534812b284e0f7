/*
 * Builds a rounded-rectangle outline path inset from a bounding rectangle, and uses it to stroke
 * it with a pen or fill it with a brush. Both drawing methods go through getRoundedRectanglePath,
 * so outlines and fills get the same insets and corner arcs.
 */
using System;

using System.Drawing;
using System.Drawing.Drawing2D;


namespace dradevex.gui
{
	public class GraphicsEx
	{
		public static GraphicsPath getRoundedRectanglePath(Rectangle rectE, int radiusE, float pen_widthE)
		{
			// The inset keeps a wide pen's stroke inside rectE. Math.Round rounds halves to even,
			// so width 1 gives 0+1=1 and width 3 gives 2+1=3, turning (0,0,100,50) into
			// (3,3,94,44).
			int   offsetL = (int)Math.Round(pen_widthE/2) + 1;

			int diameterL = radiusE*2;

			Rectangle xrectangleL = new Rectangle(
			 rectE.X + offsetL, 
			 rectE.Y + offsetL, 
			 rectE.Width  - 2*offsetL, 
			 rectE.Height - 2*offsetL);

			GraphicsPath pathL = new GraphicsPath();
			// Corners are traced clockwise on screen, each arc inside a diameter-sized square at a
			// corner of the inset rectangle. A radius above half the inset width or height makes
			// the arcs overlap.
			pathL.AddArc(new Rectangle(xrectangleL.X, xrectangleL.Y, diameterL, diameterL), 180, 90);
			pathL.AddLine(new Point(xrectangleL.X + radiusE, xrectangleL.Y), new Point(xrectangleL.Right - radiusE, xrectangleL.Y));
			
			pathL.AddArc(new Rectangle(xrectangleL.Right - diameterL, xrectangleL.Y, diameterL, diameterL), 270, 90);
			pathL.AddLine(new Point(xrectangleL.Right, xrectangleL.Y + radiusE), new Point(xrectangleL.Right, xrectangleL.Bottom - radiusE));
			
			pathL.AddArc(new Rectangle(xrectangleL.Right - diameterL, xrectangleL.Bottom - diameterL, diameterL, diameterL), 0, 90);
			pathL.AddLine(new Point(xrectangleL.Right - radiusE, xrectangleL.Bottom), new Point(xrectangleL.X + radiusE, xrectangleL.Bottom));
			
			pathL.AddArc(new Rectangle(xrectangleL.X, xrectangleL.Bottom - diameterL, diameterL, diameterL), 90, 90);
			pathL.AddLine(new Point(xrectangleL.X, xrectangleL.Bottom - radiusE), new Point(xrectangleL.X, xrectangleL.Y + radiusE));
			
			return pathL;
		}
					

		public static void drawRoundedRectangle(Graphics gr, Pen pen, Rectangle rect, int radius)
		{
			// The radius should be bigger or equal to 1
			GraphicsPath pathL = getRoundedRectanglePath(rect, radius, pen.Width);
			
			LinearGradientBrush lbrush = new LinearGradientBrush(
					pathL.GetBounds(),
					Color.Red,
					Color.Blue,
					LinearGradientMode.Vertical);
			
			gr.DrawPath(pen, pathL);
		}
		
		public static void fillRoundedRectangle(Graphics gr, Brush brush, Rectangle rect, int radius)
		{
			// The radius should be bigger or equal to 1
			GraphicsPath pathL = getRoundedRectanglePath(rect, radius, 0);
			gr.FillPath(brush, pathL);
		}
	}

}

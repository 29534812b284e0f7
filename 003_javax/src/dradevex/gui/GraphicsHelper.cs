/*
 * Adds Graphics extension methods that fill or outline a rounded rectangle; both build the same
 * closed path of four straight edges and four quarter-circle arcs, then dispose it once drawn.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace dradevex.gui
{
    public static class GraphicsHelper
    {
        public static void FillRoundRect(this Graphics g, Brush brush, 
            float x, float y, float width, float height, float radius)
        {
            GraphicsPath gp = CreateRoundRectPath(x, y, width, height, radius);

            g.FillPath(brush, gp);

            // The path holds a GDI+ resource, so it is released as soon as the fill is done.
            gp.Dispose();
        }

        public static void DrawRoundRect(this Graphics g, Pen p, 
            float x, float y, float width, float height, float radius)
        {
            GraphicsPath gp = CreateRoundRectPath(x, y, width, height, radius);

            g.DrawPath(p, gp);

            gp.Dispose();
        }

        private static GraphicsPath CreateRoundRectPath(
            float x, float y, float width, float height, float radius)
        {
            // GraphicsPath joins consecutive segments with straight lines, so each arc connects to
            // the edge before it. Each corner arc sits in a square of side radius*2; with x=0,
            // y=0, width=100 and radius=10, the top-right arc uses the square at (80,0) and sweeps
            // from 270 to 360 degrees.
            GraphicsPath gp = new GraphicsPath();

            gp.AddLine(x + radius, y, x + width - radius * 2, y);
            gp.AddArc(x + width - radius * 2, y, radius * 2, radius * 2, 270, 90);

            gp.AddLine(x + width, y + radius, x + width, y + height - radius * 2);
            gp.AddArc(x + width - radius * 2, y + height - radius * 2, radius * 2, radius * 2, 0, 90);

            gp.AddLine(x + width - radius * 2, y + height, x + radius, y + height);
            gp.AddArc(x, y + height - radius * 2, radius * 2, radius * 2, 90, 90);


            gp.AddLine(x, y + height - radius * 2, x, y + radius);
            gp.AddArc(x, y, radius * 2, radius * 2, 180, 90);

            gp.CloseFigure();
            return gp;
        }
    }
}

/*
 * Paints a control's background from the background image of its nearest ancestor that has one. It
 * cuts out the part of the image that lies under the control so the control blends with that
 * ancestor. Optional rectangles limit painting to the given areas.
 */
using System.Windows.Forms;
using System.Drawing;

namespace dradevex.gui
{
    public class DrawHelper
    {
        
     
        public static void bgFromObject(Control cur, Graphics gr)
        {
            bgFromObject(cur, gr, null);
        }

        public static void bgFromObject(Control cur, Graphics gr, Rectangle[] rectangles)
        {
            //find handle BackgroundImage in parents
            Control c = null;
            Control iterate = cur;
            int itCounter = 0;

            // wx and wy add up the Location of cur and of each parent below the image owner,
            // giving cur's offset inside that owner. For example, cur at (10,5) in a panel at
            // (20,30) on a form with an image gives (30,35).
            int wx = 0;
            int wy = 0;

            while (iterate != null)
            {
                if (iterate.BackgroundImage != null)
                {
                    c = iterate;
                    break;
                }

                wx += iterate.Location.X;
                wy += iterate.Location.Y;

            	iterate = iterate.Parent;
                itCounter++;

            }

            // If no ancestor has a background image, nothing is drawn.
            if (c != null)
            {
                Image img = c.BackgroundImage;

                if(img!=null)
                {

                     if (rectangles==null)
                     {
                         // Copies a ClientSize-sized block from the image at the accumulated
                         // offset onto cur's client area, pixel for pixel with no scaling.
                         gr.DrawImage(img, cur.ClientRectangle,
                                             new Rectangle(new Point(wx, wy), cur.ClientSize), GraphicsUnit.Pixel);
                     }
                     else
                     {

                         for (int i=0; i < rectangles.Length; i++)
                         {

                             // Each rectangle is in cur's coordinates. The same-sized block at the
                             // offset plus the rectangle's position is copied onto it.
                             Rectangle rect = rectangles[i]; //absolute paint cooords



                             gr.DrawImage(img, rect,
                                                 new Rectangle(new Point(wx + cur.ClientRectangle.X + rect.X, //cut out this rect in background image
                                                                         wy + cur.ClientRectangle.X + rect.Y),
                                                               new Size(rect.Width, rect.Height)), GraphicsUnit.Pixel);
                         }
                     }

                } //if
            } //if
        }
    }
}

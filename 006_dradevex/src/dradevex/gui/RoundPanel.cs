/*
 * A panel drawn as a rounded box with a black, rounded caption strip showing its Text, optionally
 * hosting one child control placed inside fixed borders. OnPaintBackground does all the drawing.
 * It either copies the parent's background through DrawHelper, or fills only the header and bottom
 * corners from it and fills the body with BackColor. It then outlines the body and draws the
 * caption. WndProc sets mPaint on each WM_PAINT, and OnPaint clears it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace dradevex.gui
{
	public class RoundPanel : System.Windows.Forms.Panel
	{		
		private Control mChild = null;
		/// <summary>
		/// When true, the whole background comes from DrawHelper.bgFromObject and the body is not
		/// filled with BackColor.
		/// </summary>
		public bool BgFromParent = true;
		private static int CAPTION_RADIUS = 10;
		private static int CLIENT_AREA_RADIUS = CAPTION_RADIUS;
		private static Font mCaptionFont = new Font("Arial", 12, FontStyle.Bold);
		private static int mBorder_x = 5;
		/// <summary>
		/// Top offset for the child, leaving room for the 27-pixel caption strip.
		/// </summary>
		private static int mBorder_top = 38;
		private static int mBorder_bottom = 5;

		public RoundPanel()
		{				        
		}
		/// <summary>
		/// child must not be null, because its Location is set first; its size comes from the
		/// ClientRectangle at construction, and anchoring on all sides lets it resize with the
		/// panel.
		/// </summary>
		public RoundPanel(Control child)
		{
			mChild = child;
			mChild.Location = new Point(mBorder_x, mBorder_top);
			this.Controls.Add(mChild);
			if(mChild != null)
			{
				mChild.Width = this.ClientRectangle.Width - 2 * mBorder_x;
				mChild.Height = this.ClientRectangle.Height - mBorder_top - mBorder_bottom;
				mChild.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			}

		}
				 
		protected override void WndProc(ref Message m)
		{			

			switch(m.Msg)
			{
				case 20: // WM_ERASEBKGND messages
				{
				}
					break;
				case 15: // WM_PAINT messages
				{
					mPaint = true;
				}
					break;
			}
			base.WndProc(ref m);
		}

		private void drawCaption(Graphics gr, Rectangle rect)
		{
			string s = this.Text;
			Point p = new Point(0, 0);

			int rad = CAPTION_RADIUS;
			// Caps the radius at half the height so the corners fit; for the 27-pixel caption, rad
			// stays 10 because 20 does not exceed 27.
			if(2 * rad > rect.Height)
				rad = rect.Height / 2;

			GraphicsEx.fillRoundedRectangle(gr, Brushes.Black, rect, rad);
			gr.DrawString(s, mCaptionFont, Brushes.White, new Point(10, 4)); 	

		}


		bool mPaint = false;
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			System.Drawing.Drawing2D.SmoothingMode sm = e.Graphics.SmoothingMode; 
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias; 

			if(!BgFromParent)
			{
				// The header strip and bottom corner squares lie outside the rounded body, so they
				// are painted with the parent's background.
				Rectangle[] rects = new Rectangle[]
				{
					new Rectangle(0, 0, this.ClientRectangle.Width, 40),
					new Rectangle(0, this.ClientRectangle.Height - CLIENT_AREA_RADIUS, CLIENT_AREA_RADIUS, CLIENT_AREA_RADIUS),
					new Rectangle(this.ClientRectangle.Width - CLIENT_AREA_RADIUS, this.ClientRectangle.Height - CLIENT_AREA_RADIUS, CLIENT_AREA_RADIUS, CLIENT_AREA_RADIUS)
				};

				
				DrawHelper.bgFromObject(this, e.Graphics, rects);
				// The body starts at y=28, just below the caption, and begins one pixel left of
				// the edge, like the outline drawn below.
				GraphicsEx.fillRoundedRectangle(e.Graphics, 
					new SolidBrush(this.BackColor),
					new Rectangle(-1, 28, this.ClientRectangle.Width + 1, this.ClientRectangle.Height - 28),
					CLIENT_AREA_RADIUS);
			}
			else
			{
				DrawHelper.bgFromObject(this, e.Graphics);
			}

			GraphicsEx.drawRoundedRectangle(e.Graphics, Pens.Gray,
				new Rectangle(this.ClientRectangle.X - 1, this.ClientRectangle.Y + 28, this.ClientRectangle.Width + 1, this.ClientRectangle.Height - 28),
				CLIENT_AREA_RADIUS);
			
			drawCaption(e.Graphics, new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, 27));
			e.Graphics.SmoothingMode = sm;
		}
		/// <summary>
		/// Consumes the flag set by WndProc, so only one OnPaint call passes the check for each
		/// WM_PAINT.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			if(!mPaint)
				return;
			mPaint = false;

			System.Drawing.Drawing2D.SmoothingMode sm = e.Graphics.SmoothingMode; 
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias; 
			e.Graphics.SmoothingMode = sm;
		}
		
	}
}

/*
 * Owner-drawn menu item that paints a white row with a gray icon strip, an optional 16x16 icon or
 * check icon, its text and a translucent blue highlight when selected. An item whose Text is "-"
 * is drawn as a thin separator instead. Every constructor calls Initialize first, which turns on
 * OwnerDraw and creates the brushes and font used by drawing. Icons are set only after that.
 * Windows Forms then calls OnMeasureItem for the size and OnDrawItem to paint. The redefined
 * Enabled and DefaultItem setters also replace the text brush and font.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;


namespace dradevex
{
	/// <summary>
	/// Äußerst simpel vereinfachte Version des WindowsVistaHelperBasedMenuItem.
	/// WindowsVistaHelperBasedMenuItem kann auch von Derived WindowsVistaHelperDerivedMenu's
	/// genutzt werden. Hier erbt dieses Menu aber einfach von System.Windows.Forms.MenuItem
	/// </summary>
	public class WpmMenuItem : MenuItem
	{
		public WpmMenuItem( string text, EventHandler onClick): base( text, onClick)
		{
			Initialize();
		}
		public WpmMenuItem( string text, EventHandler onClick, Icon icon): base( text, onClick)
		{
			Initialize();
			// Set after Initialize so the resized copy is kept.
			Icon = icon;
		}
		public WpmMenuItem( string text, EventHandler onClick, Icon icon, Icon checkMark): base( text, onClick)
		{
			Initialize();
			Icon = icon;
			CheckedIcon = checkMark;
		}
		public WpmMenuItem( MenuMerge mergeType, int mergeOrder, Shortcut shortcut, string text, EventHandler onClick, EventHandler onPopup, EventHandler onSelect, MenuItem[] items) : base( mergeType, mergeOrder, shortcut, text, onClick, onPopup, onSelect, items)
		{
			Initialize();
		}

		public WpmMenuItem( MenuMerge mergeType, int mergeOrder, Shortcut shortcut, string text, Icon icon, EventHandler onClick, EventHandler onPopup, EventHandler onSelect, MenuItem[] items) : base( mergeType, mergeOrder, shortcut, text, onClick, onPopup, onSelect, items)
		{
			Initialize();
			Icon = icon;
		}

		public Icon Icon
		{
			get
			{
				return iImage;
			}
			set
			{
				try
				{
					// A null value leaves the previous icon in place rather than clearing it.
					if( value != null )
					{
						// A 16x16 copy matches the fixed drawing rectangle in OnDrawItem.
						iImage	= new Icon( value, 16, 16);
					}
				}
				catch
				{
					// If the copy cannot be made, the icon is cleared and nothing is drawn.
					iImage = null;
				}
			}
		}

		public Icon CheckedIcon
		{
			get
			{
				return iChecked;
			}
			set
			{
				try
				{
					if( value != null)
						iChecked = new Icon( value, 16, 16);
				}
				catch
				{
					iChecked		= null;
				}
			}
		}

		public new bool DefaultItem
		{
			get
			{
				return base.DefaultItem;
			}
			set
			{
				base.DefaultItem = value;
				// The default item is drawn in bold Tahoma 8, and the others in regular.
				fnt = new Font("Tahoma", 8, (value == true ? FontStyle.Bold : FontStyle.Regular));
			}
		}
		/// <summary>
		/// These setters hide the base ones, so setting Enabled through a MenuItem reference does
		/// not change the text color.
		/// </summary>
		public new bool Enabled
		{
			get
			{
				return base.Enabled;
			}
			set
			{
				base.Enabled=value;
				if( value )
					sbTextColor = new SolidBrush( Color.Black);
				else
					sbTextColor = new SolidBrush( Color.Gray);
			}
		}

		Font fnt;
		Icon iImage,iChecked;
		SolidBrush sbSelected , sbIconBackground, sbBackground, sbTextColor;
		Pen pBorder;

		void Initialize()
		{
			// Goes through the redefined setter, which creates the font that drawing and measuring
			// need.
			DefaultItem		= false;
			OwnerDraw		= true;
			// Alpha 40 makes the selection overlay translucent, so text and icon stay visible
			// beneath it.
			sbSelected		= new SolidBrush( Color.FromArgb(40, 10, 10,255));
			sbIconBackground= new SolidBrush( Color.FromArgb( 40, 127, 127, 127));
			sbBackground	= new SolidBrush( Color.White);
			sbTextColor		= new SolidBrush( Color.Black);
			pBorder			= Pens.BlueViolet;
		}

		/// <summary>
		/// Draws only when iImage is set, and the only caller passes iImage.
		/// </summary>
		void drawIconGrayedOut( Graphics graphics, Icon icon, Rectangle rc)
		{
			if( iImage != null)
			{
				ImageAttributes image		= new ImageAttributes();
				float fMatrix				= 0.4f;
				// Each output channel becomes 0.4 times the sum of R, G and B, and alpha is scaled
				// to 0.3; for example, pure red (1,0,0) becomes gray (0.4,0.4,0.4) at 30% opacity.
				ColorMatrix matrix			= new ColorMatrix( new float[][] { new float[] { fMatrix, fMatrix, fMatrix, 0, 0},
					new float[] { fMatrix, fMatrix,fMatrix, 0, 0},
					new float[] { fMatrix, fMatrix, fMatrix, 0, 0},
					new float[] { 0, 0, 0, 0.3f, 0},
					new float[] { 0, 0, 0, 0, 1 }});

				image.SetColorMatrix( matrix );

				graphics.DrawImage( icon.ToBitmap(), rc, 0,0,icon.Width,icon.Height, GraphicsUnit.Pixel, image);
			}
		}

		/// <summary>
		/// Steps run in this order: background, then the 20 px icon strip, then icons and text,
		/// then the highlight last so it tints everything. Any drawing exception is swallowed.
		/// </summary>
		protected override void OnDrawItem( DrawItemEventArgs e)
		{
			try
			{
				// draw background rectangle
				e.Graphics.FillRectangle(
					sbBackground,
					e.Bounds.X,
					e.Bounds.Y,
					e.Bounds.Width + 1,
					e.Bounds.Height + 1);

				// draw rectangle for icon background
				e.Graphics.FillRectangle(
					sbIconBackground,
					e.Bounds.X,
					e.Bounds.Y,
					+20,
					e.Bounds.Height + 1);

				// A separator is a gray bar to the right of the icon strip, starting 2 px down.
				if( Text == "-")
				{
					e.Graphics.FillRectangle( 
						sbIconBackground,
						e.Bounds.X+20,
						e.Bounds.Y+2,
						e.Bounds.Width-20,
						e.Bounds.Height-2);
				}
				else
				{
					if(iImage!=null)
					{
						Rectangle rc = new Rectangle(e.Bounds.X + 1, e.Bounds.Y + 2, 16, 16);
						if( Enabled == true)
						{
							e.Graphics.DrawIconUnstretched(iImage, rc);
						}
						else
						{
							drawIconGrayedOut( e.Graphics, iImage, rc);
						}
					}
					// The check icon uses the same rectangle as the normal icon and is drawn over
					// it.
					if(Checked && iChecked != null)
						e.Graphics.DrawIconUnstretched(iChecked, new Rectangle(e.Bounds.X + 1, e.Bounds.Y + 2, 16, 16));

					e.Graphics.DrawString( Text, fnt, sbTextColor, e.Bounds.X + 22, e.Bounds.Y + 2);

					// The border is inset by 1 px so its right and bottom edges stay inside the
					// bounds.
					if( (e.State & DrawItemState.Selected) != 0)
					{
						e.Graphics.FillRectangle( sbSelected, e.Bounds);
						e.Graphics.DrawRectangle( pBorder, e.Bounds.X, e.Bounds.Y, e.Bounds.Width-1, e.Bounds.Height-1);
					}
				}
			}
			catch(Exception)
			{
			}
		}
		/// <summary>
		/// Separators are 4 px high and keep the default width. Other items are 18 px high, fitting
		/// the 16 px icon at a 2 px offset, and text width plus 30 for the 22 px text indent and a
		/// margin; text measuring 50.4 gives 50 + 30 = 80.
		/// </summary>
		protected override void OnMeasureItem( MeasureItemEventArgs e)
		{
			try
			{
				if( Text == "-" )
				{
					e.ItemHeight = 4;
				}
				else
				{
					e.ItemHeight = 18;
					e.ItemWidth =Convert.ToInt32(e.Graphics.MeasureString( Text, fnt).Width) + 30;
				}
			}
			catch(Exception)
			{
			}
		}
	}
}

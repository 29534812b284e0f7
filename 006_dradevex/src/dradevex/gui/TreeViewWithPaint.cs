/*
 * Paints a tree view through two off-screen bitmaps so that custom drawing from Paint handlers
 * shows behind the nodes. Background erasing is suppressed, and on WM_PAINT the tree view's own
 * output is captured into the first buffer with WM_PRINTCLIENT. OnPaint then draws the background
 * into the second buffer, and the first is laid over it with pure white treated as transparent.
 * The second buffer is then copied to the window. OnResize creates both buffers, rebuilds them
 * whenever the size changes, and is also called from WM_PAINT if they do not exist yet.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;

namespace dradevex.gui
{
	[Designer("System.Windows.Forms.Design.TreeViewDesigner, System.Design, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	[DefaultProperty("Nodes")]
	[DefaultEvent("AfterSelect")]
	public class TreeViewWithPaint : TreeViewNoScrollbar
	{
		/// <summary>
		/// Receives the tree view's own rendering on each paint.
		/// </summary>
		private Bitmap		mInternalBitmap		= null;
		private Graphics	mInternalGraphics	= null;
		/// <summary>
		/// Holds the background drawn by OnPaint, then the composited image that goes to the
		/// screen.
		/// </summary>
		private Bitmap		mInternalBitmap2	= null;
		private Graphics	mInternalGraphics2	= null;

		public TreeViewWithPaint()
		{
		}

		private void DisposeInternal()
		{
			if( mInternalGraphics != null) 	mInternalGraphics.Dispose();
			if( mInternalBitmap != null) mInternalBitmap.Dispose();
			if( mInternalGraphics2 != null)	mInternalGraphics2.Dispose();
			if( mInternalBitmap2 != null) mInternalBitmap2.Dispose();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				DisposeInternal();

			base.Dispose( disposing );
		}

		protected override void OnResize(EventArgs e)
		{
			// Buffers are rebuilt only when the size actually changes, for example from 200x100 to
			// 200x120.
			if( mInternalBitmap == null || mInternalBitmap.Width != this.Width || mInternalBitmap.Height != this.Height)
			{
				// A zero-sized Bitmap cannot be created, so a collapsed control keeps its old
				// buffers or none.
				if( this.Width == 0 || this.Height == 0)
					return;

				DisposeInternal();

				mInternalBitmap		= new Bitmap(this.Width, this.Height);
				mInternalGraphics	= Graphics.FromImage(mInternalBitmap);
				// Starting white means undrawn areas already match the transparency key used
				// later.
				mInternalGraphics.FillRectangle(Brushes.White, 0, 0, this.Width, this.Height);
				mInternalBitmap2	= new Bitmap(this.Width, this.Height);
				mInternalGraphics2	= Graphics.FromImage(mInternalBitmap2);
				mInternalGraphics2.FillRectangle(Brushes.White, 0, 0, this.Width, this.Height);
			}
		}

		protected override void WndProc(ref Message message)
		{
			switch (message.Msg)
			{
				case Win32.WM_ERASEBKGND:
					return;				// background erasing completely disabled --> done in WM_PAINT
				case Win32.WM_PAINT:
					// Creates the buffers on the first paint if no resize has happened yet.
					if( mInternalGraphics == null)
						OnResize(EventArgs.Empty);

					Win32.RECT limage = new Win32.RECT();

					// is there any need to repaint at all
					if (Win32.GetUpdateRect(message.HWnd, ref limage, false) == 0)
						break;	// nope

					// yes do it
					Win32.PAINTSTRUCT ps = new Win32.PAINTSTRUCT();
					// BeginPaint validates the update region and must be paired with the EndPaint
					// below.
					IntPtr hdc = Win32.BeginPaint(message.HWnd, ref ps);
					Graphics graphics = Graphics.FromHdc(hdc);

					try
					{
						// erase background
						mInternalGraphics2.FillRectangle(Brushes.White, 0, 0,
							mInternalBitmap.Width, mInternalBitmap.Height);

						// copy treeview at current position to temporary buffer
						IntPtr hdcInternal = mInternalGraphics.GetHdc();
						Message m = Message.Create(Handle, 0x0318 /* WM_PRINTCLIENT */, hdcInternal, IntPtr.Zero);
						// DefWndProc goes straight to the default tree view procedure, so the
						// nodes are rendered into the buffer without re-entering this paint
						// handling.
						DefWndProc(ref m);
						mInternalGraphics.ReleaseHdc(hdcInternal);

						// draw onto temporary buffer 2
						OnPaint(new PaintEventArgs(mInternalGraphics2,
							Rectangle.FromLTRB(limage.left, limage.top, limage.right, limage.bottom)));

						// Upper-left, upper-right and lower-left destination corners map the
						// bitmap one to one, without scaling.
						Point[] points = 
						{
							new Point(0, 0),
							new Point(mInternalBitmap.Width, 0),
							new Point(0, mInternalBitmap.Height)
						};

						ImageAttributes imageAttributes = new ImageAttributes();
						// Only pure white pixels become transparent, so the tree view's empty
						// white areas let the OnPaint background show through.
						imageAttributes.SetColorKey(Color.FromArgb(255, 255, 255), Color.FromArgb(255, 255, 255));

						// copy temporary buffer 1 into buffer 2 using transparent colors
						mInternalGraphics2.DrawImage(
							mInternalBitmap,
							points,
							new Rectangle(0, 0, mInternalBitmap.Width, mInternalBitmap.Height),
							GraphicsUnit.Pixel,
							imageAttributes);

						// The whole composite is copied, not just the update rectangle.
						graphics.DrawImage(mInternalBitmap2, 0, 0);
					}
					finally
					{
						if(graphics != null)
							graphics.Dispose();
					}

					// cleanview
					Win32.EndPaint(message.HWnd, ref ps);

					// Returning skips base.WndProc, so default painting cannot draw over the
					// composite.
					return;
			}

			base.WndProc(ref message);
		}

		/// <summary>
		/// Redefines Paint.
		/// </summary>
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		new public event PaintEventHandler Paint
		{
			// Forwards to the base event, so handlers added here run when OnPaint draws into the
			// second buffer.
			add
			{
				base.Paint += value;
			}
			remove
			{
				base.Paint -= value;
			}
		}
	}
}

namespace javax.microedition.lcdui
{
    using System;
    using java.io;
    using java.lang;
    using System.Drawing;
    using System.Drawing.Imaging;

	public class Image : java.lang.ObjectJava, System.IDisposable
	{
		public System.Drawing.Image mBitmap;

        internal Image(System.Drawing.Image img)
		{
			mBitmap = img;
		}
		
		public virtual int getWidth()
		{
			return mBitmap.Width;
		}

		public virtual int getHeight()
		{
			return mBitmap.Height;
		}

		public static Image createImage(java.io.InputStream	p0)
		{
            return new Image(System.Drawing.Image.FromStream(p0.getNetStream()));
		}

		public static Image	createImage(java.io.InputStream p0, bool mutable)
		{
            return new Image(System.Drawing.Image.FromStream(p0.getNetStream()));
		}

		public static Image	createImage(int p0, int	p1)
		{
            return new Image(new Bitmap(p0, p1, PixelFormat.Format24bppRgb));
		}

		public static Image	createImage(Image p0)
		{
            return new Image(new Bitmap(p0.mBitmap, p0.getWidth(), p0.getHeight()));
		}

		public static Image	createImage(string p0)
		{
            return new Image(new Bitmap(p0));
		}

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}

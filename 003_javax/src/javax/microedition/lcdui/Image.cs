/*
 * Wraps a System.Drawing.Image as a Java-style image. Its factories decode from a stream or file
 * path, create a blank 24-bit bitmap, or copy another image.
 */
namespace javax.microedition.lcdui
{
    using System;
    using java.io;
    using java.lang;
    using System.Drawing;
    using System.Drawing.Imaging;

	public class Image : java.lang.ObjectJava, System.IDisposable
	{
		/// <summary>
		/// The underlying image that getWidth and getHeight read.
		/// </summary>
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

		public static Image createImage(java.io.InputStream	stream)
		{
            // GDI+ decodes the .NET stream returned by getNetStream. Data that is not an image
            // throws ArgumentException.
            return new Image(System.Drawing.Image.FromStream(stream.getNetStream()));
		}

		public static Image	createImage(java.io.InputStream stream, bool mutable)
		{
            return new Image(System.Drawing.Image.FromStream(stream.getNetStream()));
		}

		public static Image	createImage(int width, int	height)
		{
            // 24-bit RGB has no alpha channel.
            return new Image(new Bitmap(width, height, PixelFormat.Format24bppRgb));
		}

		public static Image	createImage(Image source)
		{
            // Copies the pixels into a new bitmap of the same size, so drawing on the copy leaves
            // the source unchanged.
            return new Image(new Bitmap(source.mBitmap, source.getWidth(), source.getHeight()));
		}

		public static Image	createImage(string path)
		{
            // Loads from a file path. Bitmap throws ArgumentException when the file is missing or
            // is not an image.
            return new Image(new Bitmap(path));
		}

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}

/*
 * Provides a font type backed by a GDI+ Arial font. Every getFont overload and getDefaultFont
 * return one shared 12-point default, and only the height and the text width come from real
 * measurement. Width is measured on a Graphics object built over a small static bitmap, which is
 * created the first time a Font is constructed.
 */
using System;

namespace javax.microedition.lcdui
{
    public class Font : java.lang.ObjectJava
    {
        public const int FACE_SYSTEM = 1;
        public const int STYLE_PLAIN = 3;
        public const int STYLE_BOLD = 4;
        public const int SIZE_SMALL = 5;
        public const int SIZE_MEDIUM = 6;
        public const int SIZE_LARGE = 7;
        public const int STYLE_UNDERLINED = 8;

        private static System.Drawing.Bitmap mDummyBitmap = new System.Drawing.Bitmap(16, 16, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
        private static System.Drawing.Graphics mDummyGraphics = null;

        /// <summary>
        /// This must stay declared after the bitmap and the null graphics field. Static
        /// initializers run in textual order, and this constructor call is what sets
        /// mDummyGraphics. Declared earlier, it would either have its graphics reset to null or be
        /// built on an unset bitmap.
        /// </summary>
        private static Font DefaultFont = new Font(12);

        public Font(int size)
        {
            mNativeFont = new System.Drawing.Font("Arial", size);

            if (mDummyGraphics == null)
            {
                mDummyGraphics = System.Drawing.Graphics.FromImage(mDummyBitmap);
            }
        }

        internal System.Drawing.Font mNativeFont;

        public virtual int getHeight()
        {
            // The float line height from GDI+ is truncated to a whole number.
            return (int)mNativeFont.GetHeight();
        }

        public static Font getFont(int face, int style, int size)
        {
            // Face, style and size are all ignored.
            return DefaultFont;
        }

        public static Font getFont(int fontSpecifier)
        {
            return DefaultFont;
        }

        public static Font getDefaultFont()
        {
            return DefaultFont;
        }

        public virtual int getStyle()
        {
            return 0;
        }

        public virtual int getFace()
        {
            return 0;
        }

        public virtual bool isPlain()
        {
            return true;
        }

        public virtual bool isBold()
        {
            return false;
        }

        public virtual bool isItalic()
        {
            return false;
        }

        public virtual int getBaselinePosition()
        {
            return 0;
        }

        public virtual int stringWidth(String text)
        {
            // The measured width is truncated to an int.
            return (int)mDummyGraphics.MeasureString(text, this.mNativeFont).Width;
        }
    }
}

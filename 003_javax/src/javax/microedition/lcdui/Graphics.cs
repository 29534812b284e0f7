/*
 * Draws onto a System.Drawing surface through a Java-style API. The current color lives in one pen
 * for outlines and one solid brush for fills, and setColor rebuilds both together. Text placement
 * honors Java anchor flags by offsetting from the given point. The scaling, clipping and font
 * setters accept calls but change nothing, and getFont returns null. The parameterless constructor
 * leaves the surface, pen and brush null, so drawing requires the surface constructor.
 */
using System;

namespace javax.microedition.lcdui
{
    public class Graphics : java.lang.ObjectJava, IDisposable
    {
        /// <summary>
        /// Each anchor flag is a single bit so flags can be combined, for example TOP|LEFT = 5.
        /// </summary>
        public const int LEFT = 1;
        public const int RIGHT = 2;
        public const int TOP = 4;
        public const int BOTTOM = 8;
        public const int HCENTER = 16;
        public const int VCENTER = 32;
        public const int BASELINE = 64;

        private System.Drawing.Graphics mFormsGraphics;
        private System.Drawing.Pen mPen;
        private System.Drawing.Brush mBrush;
        /// <summary>
        /// Text is always drawn in this default font, because setFont ignores its argument.
        /// </summary>
        private Font mFont = Font.getDefaultFont();
        /// <summary>
        /// The color stays red until setColor is called.
        /// </summary>
        private System.Drawing.Color mColor = System.Drawing.Color.Red;
        private float mPenWidth = 1f;

        public Graphics(System.Drawing.Graphics formsGraphics)
        {
            mFormsGraphics = formsGraphics;
            mPen = new System.Drawing.Pen(mColor, mPenWidth);
            mBrush = new System.Drawing.SolidBrush(mColor);
        }

        public Graphics()
        {
        }

        public virtual void setScalingCenter(int x, int y)
        {
        }

        public virtual void clearScalingCenter()
        {
        }

        public virtual void setClip(int x, int y, int width, int height)
        {
        }

        public virtual void setFont(Font font)
        {
        }

        public virtual Font getFont()
        {
            return null;
        }

        public virtual void setColor(int color)
        {
            // Each channel is scaled by 255 and truncated by the int casts below, so a getter
            // result of 0.5 yields 127.
            float red = Color.getRed(color) * 255f;
            float green = Color.getGreen(color) * 255f;
            float blue = Color.getBlue(color) * 255f;
            float alpha = Color.getAlpha(color) * 255f;
            // The old pen and brush are disposed before being replaced so their resources are
            // released. The null checks cover an instance made by the empty constructor.
            if (mPen != null)
            {
                mPen.Dispose();
            }
            if (mBrush != null)
            {
                mBrush.Dispose();
            }
            mColor = System.Drawing.Color.FromArgb((int)alpha, (int)red, (int)green, (int)blue);
            mPen = new System.Drawing.Pen(mColor, mPenWidth);
            mBrush = new System.Drawing.SolidBrush(mColor);
        }

        public virtual void drawLine(int x1, int y1, int x2, int y2)
        {
            mFormsGraphics.DrawLine(mPen, x1, y1, x2, y2);
        }

        public virtual void fillRect(int x, int y, int width, int height)
        {
            mFormsGraphics.FillRectangle(mBrush, x, y, width, height);
        }

        public virtual void drawRect(int x, int y, int width, int height)
        {
            mFormsGraphics.DrawRectangle(mPen, x, y, width, height);
        }

        public virtual void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
        {
            // Only half of arcWidth is passed as the corner size, and arcHeight is not used.
            dradevex.gui.GraphicsHelper.DrawRoundRect(mFormsGraphics, mPen, x, y, width, height, arcWidth / 2);
        }

        public virtual void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight)
        {
            // Uses the same corner sizing as drawRoundRect, so outline and fill match.
            dradevex.gui.GraphicsHelper.FillRoundRect(mFormsGraphics, mBrush, x, y, width, height, arcWidth / 2);
        }

        public virtual void drawString(string str, int x, int y, int anchor)
        {
            drawStringInternal(str, x, y, anchor, mFont);
        }

        private void drawStringInternal(string data, int x, int y, int anchor, Font font)
        {
            System.Drawing.FontFamily fontFamily = font.mNativeFont.FontFamily;
            System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
            // Cell ascent and descent are in font design units and are scaled below by size over
            // the em height.
            int cellAscent = fontFamily.GetCellAscent(style);
            int cellDescent = fontFamily.GetCellDescent(style);
            // The font's size in pixels of this surface, as the text is drawn in them.
            float size = font.mNativeFont.SizeInPoints * mFormsGraphics.DpiY / 72;
            // For example, 12 pt at 96 DPI gives a size of 16. With an em height of 2048, ascent
            // 1854 and descent 434, this gives ascent 14, descent 3 and lineHeight 17.
            int ascent = (int)(size * cellAscent / fontFamily.GetEmHeight(style));
            int descent = (int)(size * cellDescent / fontFamily.GetEmHeight(style));
            int lineHeight = ascent + descent;
            int offsetY = 0;
            int offsetX = 0;
            // With no vertical flag, or with TOP, y is the top of the text. BASELINE shifts up by
            // the ascent, BOTTOM overrides that with the full line height, and VCENTER overrides
            // both, so later checks win when flags are combined.
            if ((anchor & BOTTOM) != 0 || (anchor & BASELINE) != 0)
            {
                offsetY = -ascent;
            }
            if ((anchor & BOTTOM) != 0)
            {
                offsetY = -lineHeight;
            }
            if ((anchor & VCENTER) != 0)
            {
                // A lineHeight of 17 gives an offset of -8 by integer division.
                offsetY = -lineHeight / 2;
            }
            // Width is measured only when a horizontal offset is needed. LEFT, or no horizontal
            // flag, keeps x as the left edge, and RIGHT wins over HCENTER if both are set.
            if ((anchor & HCENTER) != 0 || (anchor & RIGHT) != 0)
            {
                int width = font.stringWidth(data);
                if ((anchor & HCENTER) != 0)
                {
                    // A width of 45 gives -22, because integer division rounds toward zero.
                    offsetX = -1 * (width / 2);
                }
                if ((anchor & RIGHT) != 0)
                {
                    offsetX = -1 * width;
                }
            }
            mFormsGraphics.DrawString(data, font.mNativeFont, mBrush, x + offsetX, y + offsetY, System.Drawing.StringFormat.GenericDefault);
        }

        /// <summary>
        /// size and angle are ignored; the text is drawn with anchor 0, so x is the left edge and y
        /// the top.
        /// </summary>
        public virtual void drawString(string str, int size, int x, int y, int angle)
        {
            drawString(str, x, y, 0);
        }

        public virtual void disableScalingOnce()
        {
        }

        /// <summary>
        /// This overload draws nothing.
        /// </summary>
        public virtual void drawString(string str, int size, int x, int y, int angle, int anchor)
        {
        }

        /// <summary>
        /// Only the pen and brush are released; the wrapped surface stays with whoever created it.
        /// </summary>
        public void Dispose()
        {
            if (mPen != null)
            {
                mPen.Dispose();
            }
            if (mBrush != null)
            {
                mBrush.Dispose();
            }
        }
    }
}

/*
 * A flat button that paints its current colour as a rectangle inset 4 pixels. A click opens a
 * ColorDialog preset to that colour; if the user confirms, it stores the new colour, repaints and
 * raises ColorChangedEvent. Setting CurrentColor from code repaints but raises no event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomUIControls
{
    /// <summary>
    /// Shows a colour; a click lets the user choose another one.
    /// </summary>
    public class ColorSelectControl : Button
    {
        /// <summary>
        /// Called with the new colour after the user chose one.
        /// </summary>
        public event Action<Color> ColorChangedEvent;

        private Color mColor;

        public Color CurrentColor
        {
            get { return mColor; }
            set
            {
                mColor = value;
                // Invalidate queues a repaint, so OnPaint shows the new colour.
                Invalidate();
            }
        }

        public ColorSelectControl()
        {
            FlatStyle = FlatStyle.Flat;
            Height = 24;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // With the default height of 24 the rectangle is 16 pixels tall.
            using (SolidBrush brush = new SolidBrush(CurrentColor))
                e.Graphics.FillRectangle(brush, 4, 4, Width - 8, Height - 8);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (ColorDialog dlg = new ColorDialog { Color = CurrentColor })
            {
                // Cancelling the dialog leaves the colour unchanged and raises no event.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    CurrentColor = dlg.Color;
                    if (ColorChangedEvent != null)
                        ColorChangedEvent(dlg.Color);
                }
            }
        }
    }
}

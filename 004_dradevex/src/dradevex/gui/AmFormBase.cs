/*
 * Base window that sets the shared icon, background colour and centred start position, and caps
 * its own size when it loads. The size limits are read once, from the screen of the first form
 * built, and are then shared by all later forms. Activating any of these windows also brings it to
 * the foreground.
 */
using System;
using System.Drawing;

using System.Windows.Forms;

using dradevex.util;

namespace dradevex.gui
{
    public class AmFormBase : Form
    {
        public static Color ApemapBackColor = Color.FromArgb(222, 212, 175);
        public static Color ApemapBackColorLight = Color.FromArgb(236, 233, 216);


        protected static int MaxWidth = -1;
        protected static int MaxHeight = -1;
        protected int AdditionalSpaceY;

        public AmFormBase() :base()
        {
            Icon = new System.Drawing.Icon(ImageManager.getImageFolder() + "\\apemap.ico");

            BackColor = ApemapBackColor;
            StartPosition = FormStartPosition.CenterScreen;
            AutoScaleMode = AutoScaleMode.None;
            if (MaxHeight < 0)
            {
                lock (typeof(AmFormBase))
                {
                    // Checked again inside the lock so only one constructor sets the limits.
                    if (MaxHeight < 0)
                    {
                        Rectangle bound = Screen.GetBounds(this);
                        MaxHeight = bound.Height - 40;
                        MaxWidth = bound.Width - 10;
                    }
                }
            }

            this.Load += delegate(object a, EventArgs b)
                {
                    // AdditionalSpaceY, which subclasses may set, lowers the height cap by that
                    // amount.
                    if (Height + AdditionalSpaceY > MaxHeight)
                        Height = MaxHeight-AdditionalSpaceY;
                    if (Width > MaxWidth)
                        Width = MaxWidth;
                };
            
            
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            BringToFront();
        }

    }
}

using System;
using valderen;
using javax.microedition.lcdui;
using System.Windows.Forms;
using System.Drawing;

namespace javax.microedition.lcdui
{
    public class StringItem : Item
    {
        TextBox mLabelControl;
        Button mButtonControl;

        String mText;
        String mLabel;

        /// <summary>
        /// Creates a button when style is 8, otherwise a read-only text item.
        /// </summary>
        /// <param name="p0">label</param>
        /// <param name="p1">text</param>
        /// <param name="style">appearance</param>
        public StringItem(String p0, String p1, int style) {
			if (style == 8) {
				createButtonControl(p0, p1, style);
			} else {
				createStringControl(p0, p1, style);
			}
		}

        /// <summary>
        /// Creates button (precisely: a button labeled string item) ...
        /// </summary>
        /// <param name="p0">label</param>
        /// <param name="p1">text</param>
        /// <param name="p2">style</param>
        void createButtonControl(String p0, String p1, int p2)
        {
            mButtonControl = new Button();
            mButtonControl.Text = p1;
            mText = p1;
            mButtonControl.Click += delegate(object sender, EventArgs e)
            {
                if (mItemCommandListener != null && mCommands.Count > 0)
                {
                    mItemCommandListener.commandAction(mCommands[0], this);
                }
            };

            Control = mButtonControl;
        }

        public override void setLabel(String p0)
        {
            mLabel = p0;
            if (mLabelControl != null) mLabelControl.Text = p0 + (String.IsNullOrEmpty(p0) ? "" : ": ") + mText;
        }

        void createStringControl(String p0, String p1, int p2)
        {
            mLabelControl = new TextBox();
            mLabelControl.Multiline = true;
            mLabelControl.BorderStyle = BorderStyle.None;
            mLabelControl.ReadOnly = true;
            mLabelControl.BackColor = SystemColors.Control;
            mLabelControl.Enabled = false;
            mLabelControl.ForeColor = System.Drawing.Color.Black;
            
            String full = p0 +(String.IsNullOrEmpty(p0) ? "" : ": ")+ p1;
            
            mLabelControl.Text = full;

            mText = p1;

            mLabel = p0;

            //count lines	
            int counter = full.Split('\n').Length;
            if (counter == 1)
            {
                mLabelControl.Height = 15;
            }
            else
            {
                mLabelControl.Height = (counter * 15)+15;
            }
            Control = mLabelControl;
        }
        public StringItem(String p0, String p1):this(p0, p1,0) {
        }
        /**
	     * Gets the current <code>String</code> value of
	     * the <code>StringItem</code>.
	     *
	     * @return the current <code>String</code> value of
	     * the <code>StringItem</code>
	     * @see #setText
	     */
		public virtual String getText() { return mText; }

		public virtual void setFont(Font p0) {}

		public virtual Font getFont() { return null; }

		/**
		 * Sets the <code>String</code> value of the
		 * <code>StringItem</code>.
		 * @param text the new <code>String</code> value
		 * of the <code>StringItem</code>
		 */
		public virtual void setText(String p0) {
			mText = p0;
			if (mButtonControl != null) mButtonControl.Text = p0;
			else mLabelControl.Text = mLabel + (String.IsNullOrEmpty(mLabel) ? "" : ": ") + p0;
		}
	    
	    /**
	     * Gets the appearance mode of the <code>StringItem</code>.
	     */
		public virtual int getAppearanceMode() { return 0; }
    }
}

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
        /// Creates a button when style is BUTTON, otherwise a read-only text item.
        /// </summary>
        /// <param name="label">label</param>
        /// <param name="text">text</param>
        /// <param name="style">appearance</param>
        public StringItem(String label, String text, int style) {
			if (style == BUTTON) {
				createButtonControl(label, text, style);
			} else {
				createStringControl(label, text, style);
			}
		}

        /// <summary>
        /// Creates button (precisely: a button labeled string item) ...
        /// </summary>
        /// <param name="label">label</param>
        /// <param name="text">text</param>
        /// <param name="style">style</param>
        void createButtonControl(String label, String text, int style)
        {
            mButtonControl = new Button();
            mButtonControl.Text = text;
            mText = text;
            mButtonControl.Click += delegate(object sender, EventArgs e)
            {
                if (mItemCommandListener != null && mCommands.Count > 0)
                {
                    mItemCommandListener.commandAction(mCommands[0], this);
                }
            };

            Control = mButtonControl;
        }

        public override void setLabel(String label)
        {
            mLabel = label;
            if (mLabelControl != null) mLabelControl.Text = label + (String.IsNullOrEmpty(label) ? "" : ": ") + mText;
        }

        void createStringControl(String label, String text, int style)
        {
            mLabelControl = new TextBox();
            mLabelControl.Multiline = true;
            mLabelControl.BorderStyle = BorderStyle.None;
            mLabelControl.ReadOnly = true;
            mLabelControl.BackColor = SystemColors.Control;
            mLabelControl.Enabled = false;
            mLabelControl.ForeColor = System.Drawing.Color.Black;
            
            String full = label +(String.IsNullOrEmpty(label) ? "" : ": ")+ text;
            
            mLabelControl.Text = full;

            mText = text;

            mLabel = label;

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
        public StringItem(String label, String text):this(label, text,0) {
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

		public virtual void setFont(Font font) {}

		public virtual Font getFont() { return null; }

		/**
		 * Sets the <code>String</code> value of the
		 * <code>StringItem</code>.
		 * @param text the new <code>String</code> value
		 * of the <code>StringItem</code>
		 */
		public virtual void setText(String text) {
			mText = text;
			if (mButtonControl != null) mButtonControl.Text = text;
			else mLabelControl.Text = mLabel + (String.IsNullOrEmpty(mLabel) ? "" : ": ") + text;
		}
	    
	    /**
	     * Gets the appearance mode of the <code>StringItem</code>.
	     */
		public virtual int getAppearanceMode() { return 0; }
    }
}

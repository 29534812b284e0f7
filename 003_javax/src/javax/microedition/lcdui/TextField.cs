/*
 * Wraps a WinForms TextBox in a J2meItem container, whose Label shows the item label, and makes
 * that container the item's Control. Reads and writes of the text go straight to the TextBox. Each
 * TextChanged event calls the inherited Changed callback if one is set.
 */
using System;

using java.io;
using java.lang;
using java.util;

using javax.microedition.lcdui.impl;

namespace javax.microedition.lcdui
{
    public class TextField : Item
    {
        private System.Windows.Forms.TextBox mTextBox;
        private J2meItem mItem = new J2meItem();

        private void styleTextBox(System.Windows.Forms.TextBox tb)
        {

        }

        public void setHint(string hint)
        {
        }

        public TextField(String label, String text, int maxSize, int constraints)
        {
            mTextBox = new System.Windows.Forms.TextBox();
            styleTextBox(mTextBox);
            mTextBox.Height = 30;
            // The TextBox stores a null text as an empty string, so getString then returns ""
            // rather than null.
            mTextBox.Text = text;
            // Fill makes the box take all the space of whichever control becomes its parent.
            mTextBox.Dock = System.Windows.Forms.DockStyle.Fill;

            mItem.Label.Text = label;

            mItem.setChild(mTextBox);
            // Control is set to the container rather than to the TextBox, so the label is placed
            // together with the box.
            Control = mItem;

            // Changed is read each time the event fires, so a callback assigned after construction
            // is still called. setString raises it too, because setting Text fires TextChanged
            // whenever the text differs.
            mTextBox.TextChanged += (object sender, System.EventArgs e) =>
            {
                if (Changed != null)
                {
                    Changed();
                }
            };
        }

        public virtual void delete(int offset, int length)
        {
        }


        public virtual void insert(char[] data, int offset, int length, int position)
        {
        }

        public virtual void insert(String src, int position)
        {
        }

        public virtual void setString(String text)
        {
            mTextBox.Text = text;
        }

        /// <summary>
        /// Returns the live box text, so it includes what the user has typed since the last
        /// setString.
        /// </summary>
        public virtual String getString()
        {
            return mTextBox.Text;
        }

        public override void setLabel(String label)
        {
            mItem.Label.Text = label;
        }

        public virtual String getLabel()
        {
            return mItem.Label.Text;
        }

        public virtual int getMaxSize()
        {
            return 0;
        }

        public virtual int setMaxSize(int maxSize)
        {
            return 0;
        }

        public virtual void setConstraints(int constraints)
        {
        }

        public virtual int getConstraints()
        {
            return 0;
        }

        public static int ANY = 1;
        public static int EMAILADDR = 2;
        public static int NUMERIC = 4;
        public static int PHONENUMBER = 8;
        public static int URL = 8;
        public static int DECIMAL = 8;
        public static int PASSWORD = 16;
        public static int UNEDITABLE = 32;
        public static int SENSITIVE = 64;
        public static int NON_PREDICTIVE = 128;
        public static int INITIAL_CAPS_WORD = 256;
        public static int INITIAL_CAPS_SENTENCE = 512;
        public static int CONSTRAINT_MASK = 65535;
    }
}

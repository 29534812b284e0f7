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

        public TextField(String p0, String p1, int p2, int p3)
        {
            mTextBox = new System.Windows.Forms.TextBox();
            styleTextBox(mTextBox);
            mTextBox.Height = 30;
            mTextBox.Text = p1;
            mTextBox.Dock = System.Windows.Forms.DockStyle.Fill;

            mItem.Label.Text = p0;

            mItem.setChild(mTextBox);
            Control = mItem;

            mTextBox.TextChanged += (object sender, System.EventArgs e) =>
            {
                if (Changed != null)
                {
                    Changed();
                }
            };
        }

        public virtual void delete(int p0, int p1)
        {
        }


        public virtual void insert(char[] p0, int p1, int p2, int p3)
        {
        }

        public virtual void insert(String p0, int p1)
        {
        }

        public virtual void setString(String p0)
        {
            mTextBox.Text = p0;
        }

        public virtual String getString()
        {
            return mTextBox.Text;
        }

        public override void setLabel(String p0)
        {
            mItem.Label.Text = p0;
        }

        public virtual String getLabel()
        {
            return mItem.Label.Text;
        }

        public virtual int getMaxSize()
        {
            return 0;
        }

        public virtual int setMaxSize(int p0)
        {
            return 0;
        }

        public virtual void setConstraints(int p0)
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

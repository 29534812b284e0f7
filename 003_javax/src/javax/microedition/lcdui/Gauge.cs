/*
 * Gauge item backed by a 10-pixel-high WinForms ProgressBar, which becomes the item's Control.
 * setValue caps values at the maximum and moves the update onto the UI thread when needed.
 */
using System;
using System.Windows.Forms;

namespace javax.microedition.lcdui
{
    public class Gauge : Item
    {
        private ProgressBar mProgressBar;

        public Gauge(string label, bool interactive, int maxValue, int initialValue)
        {
            mProgressBar = new ProgressBar();
            // Maximum is set before Value so that an initial value up to maxValue is in range,
            // since ProgressBar throws when Value lies outside Minimum..Maximum.
            mProgressBar.Maximum = maxValue;
            mProgressBar.Value = initialValue;
            mProgressBar.Height = 10;
            Control = mProgressBar;
        }

        public void setMaxValue(int maxValue)
        {
            mProgressBar.Maximum = maxValue;
        }

        public void setValue(int value)
        {
           
            // A call from a non-UI thread runs the same update synchronously on the control's
            // thread through Invoke, then returns so the update is not applied a second time.
            if (Control.InvokeRequired)
            {
                Control.Invoke(new Action(() =>
                {
                    // Capping keeps Value within Maximum: with Maximum 100, a value of 150 becomes
                    // 100.
                    if (value > mProgressBar.Maximum)
                    {
                        value = mProgressBar.Maximum;
                    }
                    mProgressBar.Value = value;
                }));
                return;
            }
            if (value > mProgressBar.Maximum)
            {
                value = mProgressBar.Maximum;
            }
            mProgressBar.Value = value;
            
        }
    }
}

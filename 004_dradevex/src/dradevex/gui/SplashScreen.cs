/*
 * Shows a borderless, centred splash form with the big logo on its own thread, then fades it out.
 * show starts that thread unless setEnabled(false) was called. showInt builds the form and a
 * one-second timer whose tick calls hide. hide starts a 50 ms timer that lowers the opacity and
 * closes the form at zero. hideNoAni closes the form at once. changeOpacity and closeForm use
 * Invoke to run on the form's thread when called from another.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using dradevex;
using Timer = System.Windows.Forms.Timer;

namespace dradevex.gui
{
    /// <summary>
    /// Hier wird ein SplashScreen angezeigt.
    /// </summary>
    public class SplashScreen
    {
        #region Attributes
        bool mEnabled = true;
        private const int TIMER_INTERVAL = 50;
        private const double OpacityDecrement = 0.08;
        private static SplashScreen mInstance = null;
        #endregion

        #region Functions
        public static SplashScreen me()
        {
            if (mInstance == null)
            {
                mInstance = new SplashScreen();
            }
            return mInstance;
        }

        private void showInt()
        {           
            // If a form already exists, no second splash form is built.
            if (mForm != null) return;

            mForm = new Form();
            mForm.FormBorderStyle = FormBorderStyle.None;
            mForm.StartPosition = FormStartPosition.CenterScreen;

            mForm.BackgroundImage = dradevex.util.ImageManager.me().GetImage("logoBig.jpg");

            if (mForm.BackgroundImage != null)
            {
                // If the image cannot be loaded, the form keeps its default size.
                mForm.ClientSize = mForm.BackgroundImage.Size;
            }
                        
            mAutoDisableTimer = new Timer();
            mAutoDisableTimer.Interval = 1000;
            mAutoDisableTimer.Tick += new EventHandler(mAutoDisableTimer_Tick);
            mAutoDisableTimer.Start();

            // This blocks the thread in the form's message loop until the form closes, which is
            // why show runs it on a separate thread. Both timers tick on this loop.
            Application.Run(mForm);
        }

        void mAutoDisableTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                mAutoDisableTimer.Stop();
                hide();
            }
            catch (System.Exception err)
            {
                Log.logErrorNoUi("mAutoDisableTimer_Tick " + err.ToString());
            }
        }

        public void setEnabled(bool f)
        {
            mEnabled = f;
        }

        public void show()
        {
            if (!mEnabled)
                return;
            mThread = new dradevex.Threading.ProtectedThread(new ThreadStart(showInt));
            mThread.Start();
        }

        delegate void DelChangeOpacity(double v);

        private void changeOpacity(double v)
        {
            if (mForm.InvokeRequired)
            {
                mForm.Invoke(new DelChangeOpacity(changeOpacity), v);
            }
            else
            {
                mForm.Opacity += v;
            }
        }

        private void closeForm()
        {
            if (mForm.InvokeRequired)
            {
                mForm.Invoke(new DelClose(closeForm));
            }
            else
            {
                mForm.Close();
            }
        }


        private void onTimerTick(object sender, EventArgs e)
        {
            // Starting from 1.0, thirteen ticks of 0.08 bring Opacity to 0, since it is clamped
            // there. The fourteenth tick stops the timer and closes the form, about 0.7 s in all.
            if (mForm.Opacity > 0.0)
            {
                changeOpacity(-OpacityDecrement);
            }
            else
            {
                mTimer.Stop();
                closeForm();
            }
        }

        public void hide()
        {
            lock (this)
            {
            // Only the first hide on an existing form starts a fade. Later calls find mTimer set
            // and do nothing.
            if (mForm != null && mTimer == null)
            {
                    mTimer = new Timer();
                    mTimer.Interval = TIMER_INTERVAL;
                    mTimer.Tick += new EventHandler(onTimerTick);
                    mTimer.Start();
            }
            }
        }

        public void hideNoAni()
        {
            lock (this)
            {
                if (mForm != null)
                {
                    if (mTimer != null)
                    {
                        mTimer.Stop();
                    }
                    closeForm();
                    // With mForm cleared, a later show can build a new form.
                    mForm = null;
                }
            }
        }
        #endregion

        #region Internal Attributes
        delegate void DelClose();

        private Form mForm = null;
        private dradevex.Threading.ProtectedThread mThread = null;
        private Timer mTimer = null;
        private Timer mAutoDisableTimer = null;
        #endregion

    }//class SplashScreen
}

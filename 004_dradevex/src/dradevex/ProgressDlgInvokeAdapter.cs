/*
 * Forwards each IProgressDlg call to a wrapped dialog through Control.Invoke, so worker threads
 * can drive a dialog owned by the UI thread. Each call blocks until the UI thread has run it, and
 * the control's handle must already exist.
 */
using System;
using System.Windows.Forms;

namespace dradevex
{
    /// <summary>
    /// This adapter makes the ProgressDlg interface thread safe.
    /// </summary>
    class ProgressDlgInvokeAdapter : dradevex.IProgressDlg
    {
        private dradevex.IProgressDlg mOther;
        private Control mControl;

        public ProgressDlgInvokeAdapter(Control ctrl, dradevex.IProgressDlg other)
        {
            mOther = other;
            mControl = ctrl;
        }

        /// <summary>
        /// Invoke needs a delegate type that matches each target's signature, so there is one per
        /// parameter shape.
        /// </summary>
        private delegate void DelStringParam(String str);
        private delegate void DelProgress(int progress_value, int max_progress_value);
        private delegate void DelNoParam();

        public void show() { mControl.Invoke(new DelNoParam(mOther.show)); }
        public void hide() { mControl.Invoke(new DelNoParam(mOther.hide)); }
        public void setTitel(string str) { mControl.Invoke(new DelStringParam(mOther.setTitel), str); }
        public void setText1(string str) { mControl.Invoke(new DelStringParam(mOther.setText1), str); }
        public void setProgress(int progress_value, int max_progress_value) { mControl.Invoke(new DelProgress(mOther.setProgress), progress_value, max_progress_value); }
    }
}

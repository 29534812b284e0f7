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

        private delegate void DelStringParam(String str);
        private delegate void DelProgress(int p1, int p2);
        private delegate void DelNoParam();
    }
}

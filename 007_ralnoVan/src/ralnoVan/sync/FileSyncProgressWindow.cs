/*
 * Shows file-sync progress and errors in a small overlay that appears on each message and hides
 * itself again. FileSyncClientSub passes the sync client's progress callbacks to an
 * IProgressAndErrorListener, and turns a level-3 callback with a stored async result into an
 * error. FileSyncClientProgressWindow is that listener: each info or error runs on the UI thread,
 * adds the control to its host form or its own popup, writes the text, and restarts a four-second
 * timer whose tick removes it again.
 */
using valderen.filesync;
using dradevex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using pelvabex.util;


namespace ralnoVan.sync
{
    public class FileSyncClientSub : pelvabex.plugins.FileSync.FileSyncClient
    {
        /// <summary>
        /// Optional; each callback below checks it for null and does nothing when it is unset.
        /// </summary>
        public IProgressAndErrorListener ProgressAndErrorListener { get; set; }

        public FileSyncClientSub(string serverUrl, string localBasePath, string user, string password, int syncFlags)
            : base(serverUrl, localBasePath, user, password, syncFlags)
        {
        }

        public override void progressCurrentItem(int level, string item)
        {
            // A level-3 item while the base client holds a last async result is reported as an
            // error with that result's message, and the item itself is not passed on as progress.
            if (level == 3 && mLastAsyncResult != null)
            {
                if (ProgressAndErrorListener != null)
                {
                    ProgressAndErrorListener.OnError(mLastAsyncResult.getMessage());
                }
                return;
            }

            if (ProgressAndErrorListener != null)
            {
                ProgressAndErrorListener.OnProgressCurrentItem(level, item);
            }  
        }

        public override void progressCurrentItemFinished()
        {
            if (ProgressAndErrorListener != null)
            {
                ProgressAndErrorListener.OnProgressCurrentItemFinished();
            }  
        }
    }

    ///
    /// A windows forms user control showing the sync progress.
    ///
    public partial class FileSyncClientProgressWindow : UserControl, IProgressAndErrorListener
    {
        private Control TargetControl = null;
        private System.Windows.Forms.Timer formsTimer;
        private Control InvokeControl;
        private valderen.filesync.PopupTopmostForm Form;

        private string mLastErrorInfo;

        /// <summary>
        /// invokeControl supplies the UI thread used by Invoke; with a null targetControl the
        /// control hosts itself in a new topmost popup form instead of an existing form.
        /// </summary>
        public FileSyncClientProgressWindow(Control invokeControl, Control targetControl)
        {
            InitializeComponent();

            InvokeControl = invokeControl;

            if (targetControl == null)
            {
                Form = new valderen.filesync.PopupTopmostForm();
                targetControl = Form;
            }

            TargetControl = targetControl;
        }

        private void attach()
        {
            if (Form != null)
            {
                // Only in popup mode: both lines are cleared on each attach, so a new info drops
                // the previous error text and vice versa.
                info1.Text = "";
                info2.Text = "";
                Form.Width = this.Width;
                Form.Height = this.Height;            
                Form.ShowInTaskbar = false;
              
                Form.Show();
            }

            Form form = TargetControl.FindForm();
            // Adding is skipped when the control is already present, so repeated messages do not
            // add it twice.
            if (!form.Controls.Contains(this))
            {
                form.Controls.Add(this);
                this.BringToFront();
            }

            if (formsTimer == null)
            {
                // start timer to detach
                formsTimer = new System.Windows.Forms.Timer();
                formsTimer.Interval = 4000;
                formsTimer.Tick += (e, ie) =>
                {
                    detach();
                };
            }
            // Stop then Start restarts the countdown, so the overlay hides four seconds after the
            // latest message, not the first.
            formsTimer.Stop();
            formsTimer.Start();
        }

        private void detach()
        {
            if (Form != null)
            {
                Form.Visible = false;
            }

            Form form = TargetControl.FindForm();
            if (form.Controls.Contains(this))
            {
                form.Controls.Remove(this);

                if (formsTimer != null)
                {
                    formsTimer.Stop();
                }             
            }
        }

        private void SetInfo(string info)
        {
            // Blank or whitespace-only items are dropped without showing the overlay.
            if (info.Trim() == "")
            {
                return;
            }

            // Invoke blocks the calling sync thread until the UI thread has attached the control
            // and updated the label.
            InvokeControl.Invoke(new System.Action(() => 
            { 
                attach();
                info1.Text = info; 
            }));
        }

        private void SetError(string info)
        {
            InvokeControl.Invoke(new System.Action(() => 
            { 
                attach();
                info2.Text = info; 
            }));
        }

        private void minimizeButton_Click(object sender, EventArgs e)
        {
            this.FindForm().WindowState = FormWindowState.Minimized;
        }

        #region IProgressAndErrorListener implementation
        public void OnProgressCurrentItem(int level, string item)
        {
            SetInfo(item);
        }

        public void OnProgressCurrentItemFinished()
        {
        }

        public void OnError(string errorInfo)
        {
            SetError(errorInfo);
            // The error is shown every time but logged only when it differs from the previous one,
            // so the same failure reported on every three-second check is logged once.
            if (mLastErrorInfo != errorInfo)
            {
                Log.logErrorNoUi(errorInfo);
                mLastErrorInfo = errorInfo;
            }
        }

        public void OnInfo(string info)
        {
            SetInfo(info);
        }

        #endregion
    }
}

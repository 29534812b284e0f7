/*
 * Progress events from the sync server can arrive on any thread, so onProgress only queues show
 * onto the UI thread of the invoke control. show fills the three labels, puts this control onto
 * the form of the target and makes it visible. It also restarts a timer whose tick calls Hide.
 * When no target control is given, the control creates its own popup form of the same size and
 * uses it as the target. The show and Hide methods then also show and hide that popup.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace valderen.filesync
{
    /// <summary>
    /// Shows the file-sync server's Progress events (operation, detail, percent) in a PopupTopmostForm at the
    /// bottom right (or on the form of targetControl) and hides after 4 s without events.
    /// </summary>
    public class FileSyncServerProgressWindow : UserControl
    {
        /// <summary>
        /// Used only to marshal progress events onto its UI thread; it can be a different control
        /// from the target.
        /// </summary>
        private readonly Control mInvokeControl;
        private readonly Control mTarget;
        /// <summary>
        /// Set only when the constructor creates its own popup; show and Hide test it for null to
        /// decide whether a separate window must be shown or hidden too.
        /// </summary>
        private readonly PopupTopmostForm mForm;
        private readonly Label mOperation = new Label();
        private readonly Label mDetail = new Label();
        private readonly Label mPercent = new Label();
        private readonly Timer mTimer = new Timer { Interval = 4000 };

        public FileSyncServerProgressWindow(Control invokeControl, Control targetControl, FileSyncServer server)
        {
            mInvokeControl = invokeControl;
            BackColor = Color.Black;
            Size = new Size(368, 84);
            Label title = new Label { Text = "ape@map - Sync", Location = new Point(10, 6), Size = new Size(340, 26) };
            title.Font = new Font(FontFamily.GenericSansSerif, 14.25F);
            mOperation.Location = new Point(10, 36);
            mOperation.Size = new Size(280, 19);
            mDetail.Location = new Point(10, 58);
            mDetail.Size = new Size(280, 19);
            mPercent.Location = new Point(296, 40);
            mPercent.Size = new Size(66, 30);
            mPercent.Font = title.Font;
            foreach (Label l in new[] { title, mOperation, mDetail, mPercent })
            {
                l.ForeColor = Color.White;
                Controls.Add(l);
            }
            // Without a target the popup itself becomes the target, and FindForm on a form returns
            // that form, so show adds this control into the popup.
            if (targetControl == null)
            {
                mForm = new PopupTopmostForm { ShowInTaskbar = false, Size = Size };
                targetControl = mForm;
            }
            mTarget = targetControl;
            mTimer.Tick += (s, e) => Hide();
            server.Progress += onProgress;
        }

        private void onProgress(string operation, string operationDetail, double percent)
        {
            try
            {
                // BeginInvoke throws if the invoke control has no handle yet or is disposed; the
                // error is written to the console and that event is dropped instead of reaching
                // the server.
                mInvokeControl.BeginInvoke(new Action(() => show(operation, operationDetail, percent)));
            }
            catch (Exception e)
            {
                Console.WriteLine("FileSyncServerProgressWindow: " + e.Message);
            }
        }

        private void show(string operation, string operationDetail, double percent)
        {
            mOperation.Text = operation;
            mDetail.Text = operationDetail ?? "";
            // The cast truncates, so 99.9 shows as "99%".
            mPercent.Text = (int)percent + "%";
            Form form = mTarget.FindForm();
            // The control is added to the form only on the first event; later events just update
            // and show it again.
            if (!form.Controls.Contains(this))
            {
                form.Controls.Add(this);
            }
            Visible = true;
            BringToFront();
            if (mForm != null)
            {
                mForm.Show();
            }
            // Stopping before starting restarts the 4000 ms countdown, so the window hides 4 s
            // after the last event rather than the first.
            mTimer.Stop();
            mTimer.Start();
        }

        /// <summary>
        /// This hides Control.Hide with new, so only calls made through this type, like the timer
        /// tick, also stop the timer and hide the popup.
        /// </summary>
        public new void Hide()
        {
            mTimer.Stop();
            base.Hide();
            if (mForm != null)
            {
                mForm.Visible = false;
            }
        }
    }
}

/*
 * The licence server's address and the admin password. Closing only hides the window, so one
 * instance keeps its values and is shown again.
 */
using System.Drawing;
using System.Windows.Forms;
using dradevex.gui;

namespace zaltalin.ServerAccess.admin
{
    public class LicenseServerSettings : AmForm
    {
        private readonly TextBox mUrl = new TextBox { Location = new Point(80, 10), Width = 260, Name = "Url" };
        private readonly TextBox mPassword = new TextBox { Location = new Point(80, 38), Width = 260, Name = "Password", PasswordChar = '*' };

        /// <summary>
        /// The URL box starts with the appSettings value or the built-in fallback address.
        /// </summary>
        public LicenseServerSettings() : base(true)
        {
            Text = "Lizenzserver";
            ClientSize = new Size(350, 100);
            mUrl.Text = LicenseServerClient.DefaultServerUrl;
            var ok = new Button { Text = "OK", Location = new Point(265, 66) };
            // OK only hides the window; callers read the entered values through Url and Password
            // afterwards.
            ok.Click += (a, b) => Hide();
            Controls.AddRange(new Control[] { new Label { Text = "Url", Location = new Point(8, 13), AutoSize = true }, mUrl,
                new Label { Text = "Passwort", Location = new Point(8, 41), AutoSize = true }, mPassword, ok });
            // Only a close with reason UserClosing is cancelled and turned into Hide; closes for
            // other reasons, such as application exit, go ahead and dispose the window.
            FormClosing += (a, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Hide(); } };
        }

        /// <summary>
        /// Returns the raw text box contents without checking them.
        /// </summary>
        public string Url { get { return mUrl.Text; } set { mUrl.Text = value; } }
        public string Password { get { return mPassword.Text; } set { mPassword.Text = value; } }
    }
}

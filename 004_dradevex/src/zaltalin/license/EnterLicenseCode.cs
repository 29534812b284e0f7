/*
 * The window where a licence code is entered; "Freischalten" sends it to the licence server and
 * shows the server's answer. Nothing is unlocked here: the answer is only shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using dradevex.gui;
using zaltalin.ServerAccess;

namespace zaltalin.license
{
    public class EnterLicenseCode : AmForm
    {
        private readonly TextBox mCode = new TextBox { Location = new Point(100, 12), Width = 230, Name = "Code" };
        private readonly Label mStatus = new Label { Location = new Point(8, 72), Size = new Size(330, 44), Name = "Status" };

        /// <summary>
        /// The send button is the accept button, so Enter in the code box sends the code.
        /// </summary>
        public EnterLicenseCode() : base(true)
        {
            Text = "ape@map freischalten";
            ClientSize = new Size(340, 120);
            var send = new Button { Text = "Freischalten", Location = new Point(230, 40), Width = 100, Name = "Send" };
            send.Click += (a, b) => send_Click();
            Controls.AddRange(new Control[] { new Label { Text = "Lizenzcode:", Location = new Point(8, 15), AutoSize = true }, mCode, send, mStatus });
            AcceptButton = send;
        }

        private void send_Click()
        {
            executeGuarded(Text, () =>
            {
                // Cleared first so a previous answer does not stay visible if this attempt fails.
                mStatus.Text = "";
                try
                {
                    // A new client with the default URL and no user magic or session is used; the
                    // returned licence info is discarded. The call throws on any Result other than
                    // "OK", so reaching the next line means the server accepted the request.
                    new LicenseServerClient().registerLicense(mCode.Text.Trim());
                    mStatus.Text = "Der Lizenzserver hat geantwortet.";
                }
                catch (Exception ex)
                {
                    // The error is shown in the window and also passed on to executeGuarded.
                    mStatus.Text = ex.Message;
                    throw;
                }
            });
        }
    }
}

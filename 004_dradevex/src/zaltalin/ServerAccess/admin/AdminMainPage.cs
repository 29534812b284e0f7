/*
 * Admin window that holds one license server connection and hands its client to the test and
 * component windows it opens. The Connect button toggles: with no session it builds a new client
 * from the shared settings window's Url and Password and starts a session, otherwise it disposes
 * the session. Creating the window handle runs the same toggle, so the window tries to connect as
 * soon as it appears.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using dradevex;
using dradevex.gui;

namespace zaltalin.ServerAccess.admin
{
    public partial class AdminMainPage : AmForm
    {
        LicenseServerSettings settings;
        IDisposable session;
        /// <summary>
        /// Replaced on each connect and not cleared on disconnect; windows opened later receive
        /// whichever client is current at that moment.
        /// </summary>
        LicenseServerClient client;

        public AdminMainPage()
            : base(true)
        {
            InitializeComponent();

            this.HandleCreated += AdminMainPage_HandleCreated;

            settings = new LicenseServerSettings();
        }

        void AdminMainPage_HandleCreated(object sender, EventArgs e)
        {
            Connect_Click(null,null);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (TopMost)
            {
                button1.Text = "top";
                TopMost = false;
            }
            else
            {
                button1.Text = "!top";
                TopMost = true;
            }
        }

        private void licenseserver_Click(object sender, EventArgs e)
        {
            var dict = new System.Collections.Generic.Dictionary<string, object>();
            dict.Add("count", 1);
            new LicenseServerTestForm(client, dict).Show(this);
        }

        private void componentsBtn_Click(object sender, EventArgs e)
        {
            new ComponentsForm(client).Show(this);
        }

        private void AdminMainPage_Load(object sender, EventArgs e)
        {

        }

        private void serverSettings_Click(object sender, EventArgs e)
        {
            // One settings window is reused: shown when hidden, brought to the front when already
            // visible.
            if (!settings.Visible)
                settings.Show(this);
            else
                settings.Activate();
        }

        private void Connect_Click(object sender, EventArgs e)
        {
            if (session != null)
            {
                Connect.Text = "Verbinden";
                executeGuarded("Trennen", () => { session.Dispose(); });
                session = null;
            }
            else
            {
                executeGuarded("Verbinden", () =>
                {
                    client = new LicenseServerClient();
                    client.ServerUrl = settings.Url;
                    client.UserMagic = settings.Password;
                    session = client.beginSession();
                    // Placed after beginSession inside the lambda, so the label changes only once
                    // a session has been returned.
                    Connect.Text = "Trennen";
                });
            }
        }
    }
}

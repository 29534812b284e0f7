/*
 * Lists the licence components the licence server knows (their content types), fetched when the
 * window is shown; the server's error is shown instead.
 */
using System.Drawing;
using System.Windows.Forms;
using dradevex;
using dradevex.gui;

namespace zaltalin.ServerAccess.admin
{
    public class ComponentsForm : AmForm
    {
        private readonly LicenseServerClient mClient;
        private readonly ListBox mList = new ListBox { Dock = DockStyle.Fill, Name = "Components" };

        public ComponentsForm(LicenseServerClient client) : base(true)
        {
            mClient = client;
            Text = "Komponenten";
            ClientSize = new Size(300, 240);
            Controls.Add(mList);
            Shown += (a, b) => executeGuarded(Text, () =>
            {
                mList.Items.Clear();
                foreach (WebLicenseRecordInfo rec in mClient.getComponents() ?? new WebLicenseRecordInfo[0])
                    mList.Items.Add(rec.ContentType);
            });
        }
    }
}

/*
 * Stands in for the main object of the desktop map program that MapTree was made for (that program
 * isn't here): its phone-selection dialog shows the map export it is handed (area, maps with their
 * scale steps) and lets the user pick the phone to export to from the phone database
 * (MobilephoneGroupBox over phones.xml); the last export and phone are kept.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using dradevex;

namespace dradevex.main
{
    public class Apemap
    {
        private static readonly Apemap sInstance = new Apemap();
        public readonly MobilePhoneSelection mMobilePhoneSelection = new MobilePhoneSelection();

        public static Apemap me() { return sInstance; }
    }

    public class MobilePhoneSelection
    {
        public Hashtable mExport;
        public string mPhone;

        /// <summary>Shows the export and the phone choice (MobilephoneGroupBox); the int is not used here.</summary>
        public DialogResult ShowDialog(Hashtable export, int phone)
        {
            using (Form form = new Form { Text = "Handy auswählen", Width = 520, Height = 400, StartPosition = FormStartPosition.CenterScreen })
            {
                ListBox list = new ListBox { Dock = DockStyle.Fill, Name = "export", HorizontalScrollbar = true };
                list.Items.AddRange(export.Keys.Cast<string>().OrderBy(k => k).Select(k => k + " = " + export[k]).ToArray());
                MobilephoneGroupBox phones = new MobilephoneGroupBox { Dock = DockStyle.Bottom, Height = 120 };
                phones.loadFromIni();
                Button ok = new Button { Text = "Exportieren", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK, Name = "ok" };
                form.Controls.AddRange(new Control[] { list, phones, ok });
                DialogResult ret = form.ShowDialog();
                if (ret == DialogResult.OK && phones.getSelectedPhone() != null)
                {
                    mExport = export;
                    mPhone = phones.getSelectedVendor().getName() + " " + phones.getSelectedPhone().getName();
                }
                return ret;
            }
        }
    }
}

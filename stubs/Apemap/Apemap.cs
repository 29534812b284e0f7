/*
 * Stands in for the main object of the desktop map program that MapTree was made for (that program
 * isn't here): its phone-selection dialog shows the map export it is handed (area, maps with their
 * scale steps) and lets the user name the phone to export to; the last export and phone are kept.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;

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

        /// <summary>Shows the export; phone is the index of the phone to preselect (-1: none).</summary>
        public DialogResult ShowDialog(Hashtable export, int phone)
        {
            using (Form form = new Form { Text = "Handy auswählen", Width = 520, Height = 360, StartPosition = FormStartPosition.CenterScreen })
            {
                ListBox list = new ListBox { Dock = DockStyle.Fill, Name = "export", HorizontalScrollbar = true };
                list.Items.AddRange(export.Keys.Cast<string>().OrderBy(k => k).Select(k => k + " = " + export[k]).ToArray());
                ComboBox phones = new ComboBox { Dock = DockStyle.Fill, Name = "phone" };
                phones.Items.AddRange(new object[] { "Speicherkarte (Wechseldatenträger)", "Handy über USB", "Handy über Bluetooth" });
                if (phone >= 0 && phone < phones.Items.Count) phones.SelectedIndex = phone;
                Button ok = new Button { Text = "Exportieren", Dock = DockStyle.Right, DialogResult = DialogResult.OK, Name = "ok" };
                Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 26 };
                bottom.Controls.AddRange(new Control[] { phones, ok });
                form.Controls.AddRange(new Control[] { list, bottom });
                DialogResult ret = form.ShowDialog();
                if (ret == DialogResult.OK && phones.Text.Trim().Length > 0)
                {
                    mExport = export;
                    mPhone = phones.Text.Trim();
                }
                return ret;
            }
        }
    }
}

/*
 * "Ort suchen": finds places by name with the geonames search of 005 (GeonamesSearch) and returns
 * the place the user picks.
 */
using System;
using System.Windows.Forms;

namespace dradevex.gui
{
    /// <summary>
    /// Modal place search; the constructor is private, so getRegion is the only way to show it.
    /// </summary>
    public class RegionSelection : Form
    {
        private readonly TextBox mName = new TextBox { Dock = DockStyle.Fill, Name = "mName" };
        private readonly ListBox mResults = new ListBox { Dock = DockStyle.Fill, Name = "mResults" };

        private RegionSelection()
        {
            Text = "Ort suchen";
            Width = 480;
            Height = 320;
            StartPosition = FormStartPosition.CenterParent;
            Button search = new Button { Text = "Suchen", Dock = DockStyle.Right, Name = "search" };
            Button ok = new Button { Text = "OK", Dock = DockStyle.Right, DialogResult = DialogResult.OK, Name = "ok" };
            Button cancel = new Button { Text = "Abbrechen", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            Panel top = new Panel { Dock = DockStyle.Top, Height = 26 };
            // mName is added before the button: docking handles later controls first, so the
            // button takes the right edge and the text box fills the rest.
            top.Controls.AddRange(new Control[] { mName, search });
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.AddRange(new Control[] { ok, cancel });
            // The list is added first, so the top and bottom panels claim their edges and the list
            // fills what is left.
            Controls.AddRange(new Control[] { mResults, top, buttons });
            // Enter in the text box runs a search instead of closing the dialog; Escape cancels.
            AcceptButton = search;
            CancelButton = cancel;
            search.Click += (s, e) =>
            {
                mResults.Items.Clear();
                try
                {
                    // The trimmed name is encoded for the query. Results go straight into the
                    // list, so each result's ToString is what the user sees.
                    mResults.Items.AddRange(new GeonamesSearch().search(BaseSearch.encodeString(mName.Text.Trim())));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "Die Ortssuche ist fehlgeschlagen:\n" + ex.Message, "Fehler");
                }
                // Selects the first hit so that OK without a click returns it.
                if (mResults.Items.Count > 0) mResults.SelectedIndex = 0;
            };
            // A double-click accepts the selected place and closes the dialog.
            mResults.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };
        }

        public static AreaAndCenter getRegion(IWin32Window owner)
        {
            AreaAndCenter ret = new AreaAndCenter();
            // using disposes the dialog after ShowDialog; the selection is read before that
            // happens.
            using (RegionSelection dlg = new RegionSelection())
            {
                // as yields null when nothing is selected or the item is not an INamedLocation,
                // which leaves CenterLocation null.
                if (dlg.ShowDialog(owner) == DialogResult.OK)
                    ret.CenterLocation = dlg.mResults.SelectedItem as INamedLocation;
            }
            return ret;
        }
    }
}

/*
 * The folders searched for maps, kept in the profile's properties ([MapSearch] Directories, separated
 * by '|'), and the dialog that edits them: a folder typed or chosen with "..." is added, the
 * selected one removed, and "OK" keeps the list.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dradevex;

namespace zaltalin
{
	/// <summary>
	/// Obtained through me() only, since the constructor is private.
	/// </summary>
	public class MapSearchPathes : Form
	{
		/// <summary>
		/// A disposed instance is replaced on the next me() call, so closing and disposing the form
		/// loses nothing that was saved to the properties.
		/// </summary>
		private static MapSearchPathes sInstance;
		private readonly ListBox mList = new ListBox { Dock = DockStyle.Fill, Name = "mList" };
		private readonly TextBox mFolder = new TextBox { Dock = DockStyle.Fill, Name = "mFolder" };

		public static MapSearchPathes me()
		{
			if (sInstance == null || sInstance.IsDisposed) sInstance = new MapSearchPathes();
			return sInstance;
		}

		public string[] GetDirectories()
		{
			// Read from the properties on every call; a missing value gives an empty array, and
			// empty segments are dropped, so "C:\a||C:\b|" gives two folders.
			string dirs = dradevex.Properties.inst().getString("MapSearch", "Directories") ?? "";
			return dirs.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
		}

		private MapSearchPathes()
		{
			Text = "Kartenverzeichnisse";
			Width = 480;
			Height = 320;
			StartPosition = FormStartPosition.CenterScreen;
			Button browse = new Button { Text = "...", Dock = DockStyle.Right, Width = 30 };
			Button add = new Button { Text = "Hinzufügen", Dock = DockStyle.Right, Name = "add" };
			Button remove = new Button { Text = "Entfernen", Dock = DockStyle.Left };
			Button ok = new Button { Text = "OK", Dock = DockStyle.Right, DialogResult = DialogResult.OK, Name = "ok" };
			Button cancel = new Button { Text = "Abbrechen", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
			Panel addRow = new Panel { Dock = DockStyle.Bottom, Height = 26 };
			addRow.Controls.AddRange(new Control[] { mFolder, browse, add });
			Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
			buttons.Controls.AddRange(new Control[] { remove, ok, cancel });
			Controls.AddRange(new Control[] { mList, addRow, buttons });
			AcceptButton = ok;
			CancelButton = cancel;

			// The chosen folder only goes into the text box; it joins the list when "Hinzufügen"
			// is clicked.
			browse.Click += (s, e) =>
			{
				using (FolderBrowserDialog dlg = new FolderBrowserDialog())
					if (dlg.ShowDialog(this) == DialogResult.OK) mFolder.Text = dlg.SelectedPath;
			};
			add.Click += (s, e) =>
			{
				// The trimmed text must be an existing folder, so empty text also shows the
				// message; duplicates are detected by exact, case-sensitive string equality.
				string dir = mFolder.Text.Trim();
				if (!Directory.Exists(dir))
				{
					MessageBox.Show(this, "Das Verzeichnis \"" + dir + "\" gibt es nicht.", "Hinweis");
					return;
				}
				if (!mList.Items.Contains(dir)) mList.Items.Add(dir);
				mFolder.Text = "";
			};
			remove.Click += (s, e) => mList.Items.Remove(mList.SelectedItem);
			// On load the list is refilled from the stored properties, so edits that were not
			// confirmed with OK are not shown again.
			Load += (s, e) =>
			{
				mList.Items.Clear();
				mList.Items.AddRange(GetDirectories());
			};
			// Saving happens only when the dialog result is OK (the OK button or Enter); Cancel,
			// Escape or closing the window leave the stored value unchanged.
			FormClosed += (s, e) =>
			{
				if (DialogResult == DialogResult.OK)
					dradevex.Properties.inst().setString("MapSearch", "Directories", string.Join("|", mList.Items.Cast<string>()));
			};
		}
	}
}

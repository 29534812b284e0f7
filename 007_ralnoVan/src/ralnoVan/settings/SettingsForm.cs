/*
 * Binds Settings.Instance to a property grid, so edits change the shared settings object directly.
 * The monitored folders are stored by position under keys "enabled0", "folder0" and so on. Their
 * ini rows therefore follow the order and count of MonitorFolders, and load and save must keep the
 * same key names.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using dradevex;
using dradevex.gui;
using ralnoVan.settings.groups;
using ralnoVan.sync;
using zaltalin.Gui.property;

namespace ralnoVan.settings
{
    /// <summary>
    /// Shows Settings.Instance. Creating it loads the settings stored in the profile's properties;
    /// closing it stores them and hands the enabled, existing folders to the folder monitor.
    /// </summary>
    public class SettingsForm : AmForm
    {
        public SettingsForm()
        {
            Text = "ape@map Heli - Einstellungen";
            Size = new Size(520, 420);
            // Loaded before the view is bound, so the grid shows stored values.
            load();

            PropertyView view = new PropertyView();
            view.Dock = DockStyle.Fill;
            view.SelectedObject = Settings.Instance;
            Controls.Add(view);

            FormClosed += delegate
            {
                save();
                // Runs after save, so the monitor gets the folders just stored.
                MonitorDirectoryManager.Instance.setMonitoredDirectories(Settings.Instance.getExistingMonitorFolders());
            };
        }

        private static void load()
        {
            IniFile ini = new IniFile(Properties.inst());
            Settings settings = Settings.Instance;
            for (int i = 0; i < settings.MonitorFolders.Count; i++)
            {
                MonitoredFolder folder = settings.MonitorFolders[i];
                // Only the exact text "True" enables a folder, which matches what bool.ToString
                // writes in save. A missing key reads as disabled.
                folder.Enabled = ini.IniReadValue("monitor", "enabled" + i, "False") == "True";
                string path = ini.IniReadValue("monitor", "folder" + i, "");
                // An empty path means no folder; save writes "" for null, so the two round-trip.
                folder.Folder = path == "" ? null : new DirectoryInfo(path);
            }
            settings.UserData.LoginData.UserName = ini.IniReadValue("login", "username", null);
            settings.UserData.LoginData.Password = ini.IniReadValue("login", "password", null);
        }

        private static void save()
        {
            IniFile ini = new IniFile(Properties.inst());
            Settings settings = Settings.Instance;
            for (int i = 0; i < settings.MonitorFolders.Count; i++)
            {
                MonitoredFolder folder = settings.MonitorFolders[i];
                ini.IniWriteValue("monitor", "enabled" + i, folder.Enabled.ToString());
                ini.IniWriteValue("monitor", "folder" + i, folder.Folder == null ? "" : folder.Folder.FullName);
            }
            ini.IniWriteValue("login", "username", settings.UserData.LoginData.UserName);
            ini.IniWriteValue("login", "password", settings.UserData.LoginData.Password);
        }
    }
}

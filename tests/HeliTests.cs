/*
 * Exercises the Heli tray program, mostly in-process through the loaded assembly, though one test
 * launches the built executable under mono with a temporary XDG_CONFIG_HOME. NewProfile creates a
 * uniquely named Properties instance so a test gets its own app directory, and TrayItem reaches
 * the program's private static notify icon by reflection, creating it on first use, so menu
 * entries can be clicked by their visible text. Settings, MonitorDirectoryManager and Executor are
 * process-wide, so several tests reset the parts they rely on before acting. Background results
 * are awaited by polling with short sleeps up to a fixed limit.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using dradevex;
using dradevex.gui;
using javax.microedition.lcdui.impl;
using pelvabex.util;
using ralnoVan.settings;
using ralnoVan.sync;
using Xunit;

namespace ralnoVan.Tests
{
    /// <summary>
    /// The Heli program: start, tray menu, profiles, settings, background tasks.
    /// </summary>
    public class HeliTests
    {
        /// <summary>
        /// The name is "heli-test-" plus the first 8 of the 32 hex digits that format "N" gives, so
        /// repeated calls almost never collide; the returned app directory belongs to the instance
        /// just created, which Properties.inst() then returns.
        /// </summary>
        internal static string NewProfile()
        {
            string name = "heli-test-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Properties.createInstance(name);
            return Properties.inst().getAppDirectory();
        }

        /// <summary>
        /// Resolved by name from the assembly that defines Settings; the reflection calls in
        /// TrayItem and the executable path in the start test both begin from this type.
        /// </summary>
        private static readonly Type Program = typeof(Settings).Assembly.GetType("ralnoVan.Program");

        private static ToolStripItem TrayItem(string text)
        {
            // A null field means the tray icon has not been created yet in this test process.
            NotifyIcon icon = (NotifyIcon)Program.GetField("mNotifyIcon", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            if (icon == null)
            {
                // createNotifyIcon is invoked only when the field is null, and the field is then
                // re-read, so later calls reuse the same icon and menu.
                Program.GetMethod("createNotifyIcon", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                icon = (NotifyIcon)Program.GetField("mNotifyIcon", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            }
            // First throws when no item has exactly this text, so a renamed menu entry fails the
            // calling test here.
            return icon.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == text);
        }

        [Fact]
        public void StartWritesWorkingFolderAndKeepsRunning()
        {
            // A fresh config home per run keeps the launched process away from the real user
            // configuration.
            string home = Path.Combine(Path.GetTempPath(), "heli-home-" + Guid.NewGuid().ToString("N"));
            string exe = Path.Combine(Path.GetDirectoryName(Program.Assembly.Location), "ralnoVan.exe");
            // The test expects the last segment of the --folder path, proj1, to become a working
            // folder directly under the config home.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" --folder /tmp/heli/proj1") { UseShellExecute = false };
            psi.EnvironmentVariables["XDG_CONFIG_HOME"] = home;
            using (Process p = Process.Start(psi))
            {
                string workingDir = Path.Combine(home, "proj1");
                // A process still running after four seconds counts as a successful start; it is
                // killed before the asserts so a failed assert does not leave it running.
                Thread.Sleep(4000);
                bool running = !p.HasExited;
                if (running)
                    p.Kill();
                Assert.True(running, "Heli ended right after its start");
                Assert.True(Directory.Exists(workingDir));
            }
        }

        [Fact]
        public void TrayAboutShowsNameAndVersion()
        {
            NewProfile();
            string shown = null;
            // The static dialog hook records the message and answers OK so the about box never
            // blocks; it is cleared in finally because it would otherwise affect later tests.
            AmMessageBox.OnShowDialog = box => { shown = box.Message; return new AmMessageBox.DbgReturn(DialogResult.OK, null); };
            try
            {
                TrayItem("Über ape@map Heli").PerformClick();
            }
            finally
            {
                AmMessageBox.OnShowDialog = null;
            }
            // CRLF is normalized to LF so the comparison holds whichever line ending the message
            // uses.
            Assert.Equal("ape@map Heli (c) Contoso 2014\n\nVersion: 1.00", shown.Replace("\r\n", "\n"));
        }

        [Fact]
        public void TraySettingsOpensWindowWithTwoTabs()
        {
            NewProfile();
            TrayItem("Einstellungen").PerformClick();
            // Single throws on zero or several open SettingsForm windows, so a form left open by
            // another test would also fail here.
            SettingsForm form = Application.OpenForms.OfType<SettingsForm>().Single();
            try
            {
                // AllControls searches the whole tree because the tab control need not be a direct
                // child of the form.
                TabControl tabs = AllControls(form).OfType<AmTabControl>().Single();
                Assert.Equal(new[] { "Überwachungs Ordner", "Benutzer Daten" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text).ToArray());
            }
            finally
            {
                // Closing in finally keeps this form from breaking the Single lookup in later
                // tests.
                form.Close();
            }
        }

        [Fact]
        public void TrayWorkingFolderAndHelpGoToXdgOpen()
        {
            string dir = NewProfile();
            // The default help URL is static and becomes the address the help item is expected to
            // open.
            AmForm.DefaultHelpUrl = "http://help.example/heli";
            string bin = Path.Combine(dir, "fakebin");
            string log = Path.Combine(dir, "xdg-open.log");
            Directory.CreateDirectory(bin);
            // The fake xdg-open appends its first argument to the log; putting its folder first on
            // PATH makes launches resolve to it, and PATH is restored in finally.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> " + log + "\n");
            Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                TrayItem("Arbeitsverzeichnis öffnen").PerformClick();
                TrayItem("Hilfe").PerformClick();
                // Polls up to 50 × 100 ms = 5 s until both launches have logged a line.
                for (int i = 0; i < 50 && (!File.Exists(log) || File.ReadAllLines(log).Length < 2); i++)
                    Thread.Sleep(100);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
            // The two launches may finish in either order, so lines are sorted by first character:
            // the directory starts with '/' and the URL with 'h', placing the directory first.
            Assert.Equal(new[] { dir, "http://help.example/heli" }, File.ReadAllLines(log).OrderBy(l => l[0]).ToArray());
        }

        /// <summary>
        /// Depth-first pre-order: each child is yielded before its own descendants, through nested
        /// iterators.
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<Control> AllControls(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                    yield return grandChild;
            }
        }

        [Fact]
        public void ProfilesKeepSeparateFoldersAndValues()
        {
            string one = NewProfile();
            Properties.inst().setString("login", "username", "anna");
            string two = NewProfile();
            Assert.NotEqual(one, two);
            Assert.Null(Properties.inst().getString("login", "username"));
            // The file name of the first app directory is passed as the profile name, so the test
            // relies on that last segment matching the name given to createInstance; reopening
            // must bring back the stored value.
            Properties.createInstance(Path.GetFileName(one));
            Assert.Equal("anna", Properties.inst().getString("login", "username"));
        }

        [Fact]
        public void SettingsAreSavedOnCloseAndLoadedByTheNextWindow()
        {
            string dir = NewProfile();
            Settings s = Settings.Instance;
            SettingsForm form = new SettingsForm();
            // The shared Settings instance is changed before the form shows; Show followed by
            // Close is expected to save these values.
            s.MonitorFolders[1].Enabled = true;
            s.MonitorFolders[1].Folder = new DirectoryInfo(dir);
            s.UserData.LoginData.UserName = "bert";
            s.UserData.LoginData.Password = "geheim";
            form.Show();
            form.Close();

            // The in-memory values are overwritten, then a new SettingsForm, disposed at once, is
            // expected to reload the saved ones into the same instance; Password is not cleared,
            // so its assert only shows the value survived.
            s.MonitorFolders[1].Enabled = false;
            s.MonitorFolders[1].Folder = null;
            s.UserData.LoginData.UserName = null;
            new SettingsForm().Dispose();

            Assert.True(s.MonitorFolders[1].Enabled);
            Assert.Equal(dir, s.MonitorFolders[1].Folder.FullName);
            Assert.Equal("bert", s.UserData.LoginData.UserName);
            Assert.Equal("geheim", s.UserData.LoginData.Password);
        }

        [Fact]
        public void WatchedFoldersFollowTheSettingsWindow()
        {
            string dir = NewProfile();
            string watched = Path.Combine(dir, "watched");
            Directory.CreateDirectory(watched);
            File.WriteAllText(Path.Combine(watched, "map.style"), "style");
            // Every monitor folder is disabled and cleared so no folder set by another test feeds
            // the manager.
            Settings.Instance.MonitorFolders.ForEach(f => { f.Enabled = false; f.Folder = null; });
            MonitorDirectoryManager m = MonitorDirectoryManager.Instance;
            m.setMonitoredDirectories(Settings.Instance.getExistingMonitorFolders());
            // The destination is a delegate, so the overlay directory is computed when files are
            // copied, not now.
            m.setDestinationDirectory(() => new DirectoryInfo(Settings.Instance.Dirs.getOverlayDir(Settings.Instance.UserData)));
            // Listeners are cleared so callbacks set elsewhere do not run during this test.
            m.NewOrChangedFilesDetected = null;
            m.ProgressListener = null;

            SettingsForm form = new SettingsForm();
            form.Show();
            // Entry 3 is changed while the form is open and setMonitoredDirectories is not called
            // again, so closing the form is expected to pass the new folder to the manager.
            Settings.Instance.MonitorFolders[3].Enabled = true;
            Settings.Instance.MonitorFolders[3].Folder = new DirectoryInfo(watched);
            form.Close();
            m.start();
            string copy = Path.Combine(dir, "overlays", "map.style");
            // Polls up to 80 × 100 ms = 8 s for the copy to appear in the overlays folder.
            for (int i = 0; i < 80 && !File.Exists(copy); i++)
                Thread.Sleep(100);
            m.stop();
            Assert.True(File.Exists(copy));
        }

        [Fact]
        public void EnabledFolderWithoutPathIsSkipped()
        {
            string dir = NewProfile();
            Settings s = Settings.Instance;
            // Entry 0 is enabled with no path and entry 2 with an existing directory; only entry 2
            // is expected, so an enabled entry without a path is skipped.
            s.MonitorFolders.ForEach(f => { f.Enabled = false; f.Folder = null; });
            s.MonitorFolders[0].Enabled = true;
            s.MonitorFolders[2].Enabled = true;
            s.MonitorFolders[2].Folder = new DirectoryInfo(dir);
            Assert.Equal(new[] { dir }, s.getExistingMonitorFolders().Select(d => d.FullName).ToArray());
        }

        /// <summary>
        /// Adapts a C# delegate to java.lang.Runnable so lambdas can be passed to Executor.exec.
        /// </summary>
        private class Task : java.lang.Runnable
        {
            public Action Action;
            public void run() { Action(); }
        }

        [Fact]
        public void ExecutorRunsTasksInOrderAndSurvivesAFailingOne()
        {
            NewProfile();
            // The log file lives in the profile so the failing task's message can be read back at
            // the end.
            Log.setLogfile(Path.Combine(Properties.inst().getAppDirectory(), "test.log"));
            Executor.initStatic();
            // A concurrent queue is used because tasks enqueue from the executor's thread while
            // the test reads it.
            var done = new System.Collections.Concurrent.ConcurrentQueue<int>();
            Executor.exec(new Task { Action = () => done.Enqueue(1) });
            // The middle task throws; the third must still run, and the order 1 then 2 shows tasks
            // run in submission order.
            Executor.exec(new Task { Action = () => { throw new InvalidOperationException("task failure"); } });
            Executor.exec(new Task { Action = () => done.Enqueue(2) });
            for (int i = 0; i < 50 && done.Count < 2; i++)
                Thread.Sleep(100);
            Assert.Equal(new[] { 1, 2 }, done.ToArray());
            Assert.Contains("task failure", File.ReadAllText(Path.Combine(Properties.inst().getAppDirectory(), "test.log")));
        }
    }
}

/*
 * Starts a tray program with no visible window that watches folders and synchronizes them with a
 * file server. Main picks the profile from an optional --folder argument or a folder dialog, then
 * loads settings and points the log into the working directory. It creates a hidden main form that
 * owns the progress window, wires the folder monitor so detected changes queue a sync job, and
 * adds the tray icon. The order matters: the profile must exist before SettingsForm reads it, and
 * settings must be loaded before the log path and monitor use them. Application.Run then keeps the
 * message loop alive until the Exit menu item closes the main form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using ralnoVan.sync;
using ralnoVan.settings;
using System.Drawing;
using Gui.fileandfolder;
using pelvabex.map;
using pelvabex.util;
using dradevex;
using dradevex.gui;
using dradevex.util;
using java.lang;
using javax.microedition.lcdui.impl;

namespace ralnoVan
{
    static class Program
    {
        public const string ProgramName = "ape@map Heli (c) Contoso 2014";
        public const string Version = "1.00";

        public static Form MainForm { get; private set; }

        private static NotifyIcon mNotifyIcon;


        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            string mainFolder = null;

            // Suche argumente
            string[] args = Environment.GetCommandLineArgs();
            // args[0] is the program path. The last "--folder" wins, and a "--folder" with nothing
            // after it leaves "", which asks for a folder below.
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--folder")
                {
                    mainFolder = "";
                    if (i < args.Length - 1)
                    {
                        i++;
                        mainFolder = args[i];
                    }
                }
            }

            if (mainFolder != null && mainFolder == "") // Select folder if not present as parameter
            {
                FolderSelectDialog f = new FolderSelectDialog();
                if (f.ShowDialog())
                {
                    mainFolder = f.FileName;
                }
                else
                {
                    Log.logErrorUi("No directory, application stopped!");
                    // Nothing has been run yet, so returning here ends the program.
                    Application.Exit();
                    return;
                }
            }

            AmForm.InsertNotRegisteredSplash = false;
            AmForm.DefaultHelpUrl = @"http://help.example/wiki/index.php/Ape@map_Heli";

            apemap_net.init("LICENSE_KEY_PLACEHOLDER", false);

            if (mainFolder != null)
            {
                // The profile is named after the last path segment: "C:\Data\Heli" gives "Heli",
                // but a trailing backslash gives "".
                Properties.createInstance(Path.GetFileName(mainFolder));
            }
            else
            {
                Properties.createInstance("ralnoVan");
            }

            // Initialisieren
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);


            // Only the constructor matters here: it loads Settings.Instance from the profile. The
            // form is never shown, so its closing handler doesn't run for this instance.
            SettingsForm sf = new SettingsForm();

            Executor.initStatic();

            Log.setLogfile(Path.Combine(settings.Settings.Instance.Dirs.WorkingDir, "ralnoVan.log"));
            
            // A borderless form that is hidden once shown. It anchors the message loop and owns
            // the progress window.
            MainForm = new Form();
            MainForm.StartPosition = FormStartPosition.CenterScreen;
            MainForm.FormBorderStyle = FormBorderStyle.None;
            MainForm.Shown += MainForm_Shown;

            settings.Settings.Instance.ProgressListener = new FileSyncClientProgressWindow(MainForm, null);               

            // Passed as a function, so the overlay folder is derived from the settings each time
            // it is called.
            MonitorDirectoryManager.Instance.setDestinationDirectory(() => { return new DirectoryInfo(Settings.Instance.Dirs.getOverlayDir(Settings.Instance.UserData)); });
            MonitorDirectoryManager.Instance.setMonitoredDirectories(Settings.Instance.getExistingMonitorFolders());
            MonitorDirectoryManager.Instance.ProgressListener = Settings.Instance.ProgressListener;
            MonitorDirectoryManager.Instance.NewOrChangedFilesDetected = (List<MonitorDirectoryManager.MonitoredFileChange> newFiles) =>
                {
                    pelvabex.util.Executor.exec(new FileSyncClientSub(Settings.Instance.FileSyncServerUrl + "/apemap", "file://" + Settings.Instance.Dirs.WorkingDir.Replace('\\', '/'), Settings.Instance.UserData.LoginData.UserName, Settings.Instance.UserData.LoginData.Password, 4)

                    {
                        ProgressAndErrorListener = Settings.Instance.ProgressListener
                    });
                };
            // Started only after the destination, folders, listener and callback are set.
            MonitorDirectoryManager.Instance.start();

            
            createNotifyIcon();

            Application.Run(MainForm);
        }

        /// <summary>
        /// Builds the tray icon. A double click and "Synchronisieren" both start a synchronization,
        /// and each "Einstellungen" click creates a new SettingsForm, which reloads the profile and
        /// saves it on close.
        /// </summary>
        static void createNotifyIcon()
        {
            NotifyIcon ni = new NotifyIcon();
            ni.Icon = ImageManager.me().GetIcon("logo.png");
            ni.Text = "ape@map - Heli";
            ni.Visible = true;
            ni.DoubleClick +=
                delegate(object obj, EventArgs args)
                {
                    MonitorDirectoryManager.Instance.synchronize();
                };

            ContextMenuStrip cms = new ContextMenuStrip();
            cms.Items.Add("Synchronisieren", null, (object obj, EventArgs args) =>
                {
                    MonitorDirectoryManager.Instance.synchronize();
                });
            cms.Items.Add("Einstellungen", null,
                delegate(object obj, EventArgs args)
                {
                    settings.SettingsForm sf = new settings.SettingsForm();
                    sf.Show();
                });
            cms.Items.Add("Arbeitsverzeichnis öffnen", null, (object obj, EventArgs args) =>
            {
                ProcessHelper.open(Settings.Instance.Dirs.WorkingDir);
            });
            cms.Items.Add(new ToolStripSeparator());
            cms.Items.Add("Hilfe", null,
                delegate(object obj, EventArgs args)
                {
                   AmForm.showDefaultHelp();
                });
            
          
            cms.Items.Add("Über ape@map Heli", null,
                delegate(object obj, EventArgs args)
                {
                    AmMessageBox.Show(ProgramName + "\n\nVersion: " + Version);
                });
            cms.Items.Add(new ToolStripSeparator());
            cms.Items.Add("Beenden", null,
                delegate(object obj, EventArgs args)
                {
                    // Hidden first so the icon leaves the tray at once. Closing the main form ends
                    // Application.Run and so Main.
                    ni.Visible = false;
                    MainForm.Close();
                });

            ni.ContextMenuStrip = cms;
            mNotifyIcon = ni;
        }

        /// <summary>
        /// Die letztendliche Funktion des Formulars wird hier nicht benutzt.
        /// Das Formular ist deshalb auch unsichtbar.
        /// </summary>
        private static void MainForm_Shown(object sender, EventArgs e)
        {
            // Application.Run shows the form, so it is hidden as soon as it appears.
            MainForm.Visible = false;
        }
    }
}

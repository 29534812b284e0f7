using System.Collections.Generic;
using System.IO;
using System.Linq;
using zaltalin.Gui.property;
using ralnoVan.settings.groups;

namespace ralnoVan.settings
{
    [Configurable(AsTabPages = true)]
    public class Settings : IPropertyViewChanged
    {
        /// <summary>
        /// global instance
        /// </summary>
        public static Settings Instance = new Settings();

        /// <summary>
        /// the sync server url
        /// </summary>
        public readonly string FileSyncServerUrl = System.Configuration.ConfigurationManager.AppSettings["FileSyncServerUrl"] ?? "http://lic.example";

        /// <summary>
        /// Listener for progress updates (gets called when something is new in the progress dialog), nullable
        /// </summary>
        public sync.IProgressAndErrorListener ProgressListener { get; set; }

        /// <summary>
        /// Directories property
        /// </summary>
        public Directories Dirs { get; private set; }

        /// <summary>
        /// the monitored folders
        /// </summary>
        [Configurable(Name = "Überwachungs Ordner")]
        public List<MonitoredFolder> MonitorFolders { get; set; }

        /// <summary>
        /// user data
        /// </summary>
        [Configurable(Name = "Benutzer Daten")]
        public UserData UserData { get; set; }

        /// <summary>
        /// Ctor
        /// </summary>
        private Settings() {
            Dirs = new Directories();
            
            // monitored folders
            MonitorFolders = new List<MonitoredFolder>();
            MonitorFolders.Add(new MonitoredFolder());
            MonitorFolders.Add(new MonitoredFolder());
            MonitorFolders.Add(new MonitoredFolder());
            MonitorFolders.Add(new MonitoredFolder());
            // user data
            UserData = new UserData();
        }

        /// <summary>
        /// Returns a list of enabled folders which exist
        /// </summary>
        public List<DirectoryInfo> getExistingMonitorFolders()
        {
            return MonitorFolders.Where(en => en.Enabled && en.Folder != null).Select(en => new DirectoryInfo(en.Folder.FullName)).Where(en => en.Exists).ToList();
        }

        public void PropertyValueChanged(object instance, System.Reflection.PropertyInfo pi)
        {
        }
    }
}

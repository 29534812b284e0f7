/*
 * Marks a settings group, with German labels, that pairs an on/off switch with a monitored folder.
 */
using zaltalin.Gui.@property;
using System.IO;

namespace ralnoVan.settings.groups
{
    [Configurable(Name = "Überwachter Ordner")]
    public class MonitoredFolder
    {
        [Configurable(Name = "Aktiv")]
        public bool Enabled { get; set; }

        [Configurable(Name = "Ordner")]
        public DirectoryInfo Folder { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using dradevex.Directories;
using valderen.fileaccess;

namespace dradevex
{
    /// <summary>
    /// The drives of this computer and the folder names on a phone's navbr folder.
    /// </summary>
    public static class ApemapDriveManagement
    {
        public enum SearchMode
        {
            eNavbr,
            eDestinationDrive
        }

        public static string getApeMapMapsDirectoryName()
        {
            return "maps";
        }

        public static string getApeMapTracksDirectoryName()
        {
            return "tracks";
        }

        /// <summary>
        /// Letters of the fixed, removable and network drives (write_able: only those with free space);
        /// empty where drives have no letters (Linux).
        /// </summary>
        public static string getDriveLetters(bool write_able)
        {
            return LogicalDriveManagement.getDriveLetters(new[] { LogicalDriveManagement.DriveType.DRIVE_FIXED,
                LogicalDriveManagement.DriveType.DRIVE_REMOVABLE, LogicalDriveManagement.DriveType.DRIVE_REMOTE }, write_able);
        }
    
        /// <summary>
        /// The phones: eNavbr finds the drives, the folders of the appSettings key "PhoneFolders"
        /// (';'-separated) and the portable devices that hold navbr/navbr.info; eDestinationDrive lists
        /// the removable drives and those folders, where a navbr folder may be made.
        /// </summary>
        public static IApemapDevice[] getApemapDirectories(SearchMode mode)
        {
            List<string> roots = DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Removable
                || mode == SearchMode.eNavbr && (d.DriveType == DriveType.Fixed || d.DriveType == DriveType.Network))
                .Select(d => d.RootDirectory.FullName).ToList();
            roots.AddRange((ConfigurationManager.AppSettings["PhoneFolders"] ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            List<IApemapDevice> ret = roots.Where(r => mode == SearchMode.eDestinationDrive || File.Exists(Path.Combine(r, "navbr", "navbr.info")))
                .Select(r => (IApemapDevice)new RalrivelDrive(r)).ToList();
            if (mode == SearchMode.eNavbr)
            {
                var wpd = new WpdFileAccess(null);
                foreach (RootEntry root in wpd.getRoots())
                {
                    string navbr = root.Name.TrimEnd('/', '\\') + "/navbr";
                    if (wpd.getFiles(root.Name).Any(f => f.IsDirectory && f.Name == "navbr") && wpd.getFiles(navbr).Any(f => f.Name == "navbr.info"))
                    {
                        ret.Add(new RalrivelDeviceWpd(wpd, ApemapInfo.createFromFile(wpd.downloadFileToTempfile(navbr + "/navbr.info")), navbr));
                    }
                }
            }
            return ret.ToArray();
        }
    }
}

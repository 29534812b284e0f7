using System;
using System.IO;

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
    }
}

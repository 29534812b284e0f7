using System.IO;
using System.Linq;

namespace Gui.Wizard
{
    /// <summary>
    /// Size and free space of the drive that holds a folder (the mounted drive with the longest matching root).
    /// </summary>
    public class DiskInfo
    {
        public DiskInfo(string root)
        {
            string full = Path.GetFullPath(root);
            DriveInfo drive = DriveInfo.GetDrives().Where(d => d.IsReady && full.StartsWith(d.RootDirectory.FullName))
                .OrderByDescending(d => d.RootDirectory.FullName.Length).First();
            FreeBytesAvailable = drive.AvailableFreeSpace;
            TotalNumberOfBytes = drive.TotalSize;
        }

        public long FreeBytesAvailable { get; private set; }

        public long TotalNumberOfBytes { get; private set; }
    }
}

/*
 * Extension methods that build a device's map and track folder paths by joining the device root
 * directory with folder names that ApemapDriveManagement supplies.
 */
using System.IO;

namespace dradevex.Directories
{
    public static class ApemapDeviceExtensions
    {
        public static string getMapDir(this IApemapDevice dev)
        {
            return Path.Combine(dev.getRootDir(), ApemapDriveManagement.getApeMapMapsDirectoryName());
        }

        public static string getTrackDir(this IApemapDevice dev)
        {
            return Path.Combine(dev.getRootDir(), ApemapDriveManagement.getApeMapTracksDirectoryName());
        }

    }
}

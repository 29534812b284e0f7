/*
 * Gives one shared instance that maps a device's info to its own working folder. The folder is
 * named by device id and holds a navbr directory with maps and tracks subfolders. Every
 * getDirectory call also rewrites navbr.info from the given info. A known.info marker file records
 * whether the device has been seen.
 */
using System;


using System.IO;
using dradevex;

namespace dradevex.Directories {
    public class NavbrDeviceManager {

        private static NavbrDeviceManager mInstance;

        private NavbrDeviceManager() {
        }

        public static NavbrDeviceManager me() {
            if (mInstance == null) {
                lock (typeof(NavbrDeviceManager)) {
                    if (mInstance == null) {
                        mInstance = new NavbrDeviceManager();
                    }
                }
            }
            return mInstance;
        }



        public string BaseFolder {
            get {
                return ApemapDirectories.Pc.Working.DevicesDir;
            }
        }
      
        /// <summary>
        /// Goes through getDirectory, so even this check creates the folders if missing and
        /// rewrites navbr.info.
        /// </summary>
        public bool isKnownDevice(ApemapInfo navbrInfo) {
            string FILE_isKnown = Path.Combine(getDirectory(navbrInfo), "known.info");
            return File.Exists(FILE_isKnown);
        }

        public void markDeviceAsKnown(ApemapInfo navbrInfo) {
            string FILE_isKnown = Path.Combine(getDirectory(navbrInfo), "known.info");
            // The marker is written only once, so its timestamp is that of the first marking.
            if (File.Exists(FILE_isKnown)) {
                return;
            }
            using (StreamWriter sw = new StreamWriter(FILE_isKnown)) {
                sw.WriteLine("OK;"+DateTime.Now);
            }
        }

        public string getDirectory(ApemapInfo navbrInfo) {

            string navbrDir = Path.Combine(BaseFolder, navbrInfo.getDeviceId(), "navbr");
            // Subfolders are created only when navbr itself is missing; a navbr folder without
            // maps or tracks is left as is.
            if (!Directory.Exists(navbrDir)) {
                Directory.CreateDirectory(navbrDir);
                Directory.CreateDirectory(Path.Combine(navbrDir, "maps"));
                Directory.CreateDirectory(Path.Combine(navbrDir, "tracks"));
            }

            string FILE_apemap_info = Path.Combine(navbrDir, "navbr.info");

            // Deleted before writing so the file holds only the current device info.
            if (File.Exists(FILE_apemap_info)) {
                File.Delete(FILE_apemap_info);
            }
            navbrInfo.writeToFile(FILE_apemap_info);

            return navbrDir;
        }

    }
}

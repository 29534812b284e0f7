/*
 * Unpacks net_maps.zip from the PC install directory into the PC working directory as a named
 * checked task. A "root" folder under the working directory counts as proof that the work is done.
 */
using System;
using System.Windows.Forms;
using dradevex;
using System.IO;

namespace dradevex.CheckedTasks
{
    public class ExtractNetMapsTask : CheckedTaskBase
    {
        private Form ProgressForm;
        public static string getNetMapsRootDir()
        {
            return Path.Combine(ApemapDirectories.Pc.Working.Dir, "root");
        }
        public ExtractNetMapsTask(Form form)
            : base ("ExtractNetMaps")
        {
            ProgressForm = form;
        }
        private static bool running = false;
        public override void execute()
        {
            if (running) return;
            running = true;
            String fnmaps = ExtractNetMapsTask.getNetMapsRootDir();
            // An existing root folder means the archive was already unpacked, so nothing is
            // extracted again.
            if (Directory.Exists(fnmaps))
            {
                return; // already done
            }
            //check for the net_maps.zip in "pc/install"
            string fnzipPath = Path.Combine(ApemapDirectories.Pc.Install.Dir,
                            "net_maps.zip");

            // If the archive is not in the install directory, the task returns without doing
            // anything.
            if (!File.Exists(fnzipPath))
                return;
            string fnout = ApemapDirectories.Pc.Working.Dir;
            dradevex.util.zip.XZip.extractZip(fnzipPath, fnout);
            running = false;
        }

    }
}

using System.IO;

namespace ralnoVan.settings.groups
{
    public class Directories
    {
        /// <summary>
        /// working directory for the overlays
        /// </summary>
        public string WorkingDir
        {
            get
            {
                return dradevex.Properties.inst().getAppDirectory();
            }
        }

        /// <summary>
        /// Returns the overlay working dir
        /// </summary>
        public string getOverlayDir(UserData user)
        {
            string result = Path.Combine(WorkingDir, "overlays");
            if (!Directory.Exists(result))
                Directory.CreateDirectory(result);
            return result;
        }

        internal Directories()
        {
        }
    }
}

using System.Windows.Forms;

namespace Gui.fileandfolder
{
    /// <summary>
    /// Lets the user pick a folder (over FolderBrowserDialog).
    /// </summary>
    public class FolderSelectDialog
    {
        /// <summary>
        /// The folder shown first.
        /// </summary>
        public string InitialDirectory { get; set; }

        /// <summary>
        /// The chosen folder.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Shows the dialog; true when a folder was chosen.
        /// </summary>
        public bool ShowDialog()
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                if (!string.IsNullOrEmpty(InitialDirectory))
                    dlg.SelectedPath = InitialDirectory;
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
                FileName = dlg.SelectedPath;
                return true;
            }
        }
    }
}

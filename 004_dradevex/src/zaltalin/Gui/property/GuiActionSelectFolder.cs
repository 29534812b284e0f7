using System.Windows.Forms;
using Gui.fileandfolder;

namespace zaltalin.Gui.property
{
    /// <summary>
    /// Gui actions of a folder property: each public static method is one action.
    /// </summary>
    public class GuiActionSelectFolder
    {
        /// <summary>
        /// Lets the user pick a folder and puts it into the property's text box.
        /// </summary>
        public static void selectFolder(MetaPropertyInfo propInfo, Control ctrl)
        {
            FolderSelectDialog dlg = new FolderSelectDialog();
            dlg.InitialDirectory = ctrl.Text;
            if (dlg.ShowDialog())
            {
                ctrl.Text = dlg.FileName;
            }
        }
    }
}

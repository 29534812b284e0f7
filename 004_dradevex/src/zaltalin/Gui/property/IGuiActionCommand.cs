/*
 * Runs a GUI action for a property's meta info and its control.
 */
using System.Windows.Forms;

namespace zaltalin.Gui.property
{
    public interface IGuiActionCommand
    {
        void executeGuiAction(MetaPropertyInfo propInfo, Control ctrl);
    }
}

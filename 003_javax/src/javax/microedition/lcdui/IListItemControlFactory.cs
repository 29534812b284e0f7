/*
 * Lets a list item build its own Windows Forms control; List asks for this control before it falls
 * back to its built-in item controls.
 */
using System.Windows.Forms;

namespace javax.microedition.lcdui
{
    public interface IListItemControlFactory
    {
        Control createItemControl();
    }
}

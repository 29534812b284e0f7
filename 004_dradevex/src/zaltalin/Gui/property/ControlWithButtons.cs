/*
 * Empty UserControl subclass that adds no members of its own.
 */
using System.Windows.Forms;

namespace zaltalin.Gui.property
{
    public class ControlWithButtons : UserControl
    {

    }

}

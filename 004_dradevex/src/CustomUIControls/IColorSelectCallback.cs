/*
 * Callback receiving a control's identifier and its newly chosen color.
 */
using System.Drawing;

namespace CustomUIControls
{
    public interface IColorSelectCallback
    {
        void ColorChanged(int ControlID, Color clrNewColor);
    }
}

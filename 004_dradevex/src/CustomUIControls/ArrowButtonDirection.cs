/*
 * Lists the four directions an arrow button can point.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace CustomUIControls
{
    public enum ArrowButtonDirection
    {
        Left,
        Right,
        Up,
        Down,
    }

}

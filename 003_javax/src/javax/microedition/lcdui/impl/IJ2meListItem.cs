/*
 * Selectable list entry that exposes its picture, text and description controls, which List edits
 * directly.
 */
using System.Windows.Forms;

namespace javax.microedition.lcdui.impl
{
    public interface IJ2meListItem
      : IJ2meSelectable
    {
        PictureBox Image { get; }
        Label ListText { get; }
        Label Description { get; }
    }
}

/*
 * Declares the callback that receives a command together with an item.
 */
using System.Windows.Forms;

namespace javax.microedition.lcdui {
    public interface ItemCommandListener {
        void commandAction( Command c, Item item );
    }
}

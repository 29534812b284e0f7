/*
 * Declares a callback that is raised with the item whose state changed.
 */
namespace javax.microedition.lcdui {
    public interface ItemStateListener {
        void itemStateChanged(Item item);
    }
}

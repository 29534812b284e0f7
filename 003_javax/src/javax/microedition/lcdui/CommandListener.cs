/*
 * Declares the callback that receives a command together with a displayable.
 */
namespace javax.microedition.lcdui {
    public interface CommandListener {
        void commandAction(Command c, Displayable d);
    }
}

/*
 * Declares a connection whose acceptAndOpen yields a new stream connection.
 */
namespace javax.microedition.io {
    public interface StreamConnectionNotifier : Connection {
        StreamConnection acceptAndOpen();
    }
}

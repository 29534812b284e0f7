/*
 * Declares a connection-accepting notifier that reports its local address and port.
 */
namespace javax.microedition.io {
    public interface ServerSocketConnection : StreamConnectionNotifier, Connection {
        string getLocalAddress();
        int getLocalPort();
    }
}

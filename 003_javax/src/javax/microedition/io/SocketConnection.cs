/*
 * Declares a stream socket that exposes remote and local address and port, plus integer socket
 * options keyed by a byte code.
 */
namespace javax.microedition.io {
    public interface SocketConnection : StreamConnection, InputConnection, OutputConnection, Connection {
        string getAddress();
        int getPort();
        string getLocalAddress();
        int getLocalPort();
        int getSocketOption(byte option);
        void setSocketOption(byte option, int value);
    }
}

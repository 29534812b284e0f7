namespace javax.microedition.io {
    public interface SocketConnection : StreamConnection, InputConnection, OutputConnection, Connection {
        string getAddress();
        int getPort();
        string getLocalAddress();
        int getLocalPort();
        int getSocketOption(byte arg0);
        void setSocketOption(byte arg0, int arg1);
    }
}

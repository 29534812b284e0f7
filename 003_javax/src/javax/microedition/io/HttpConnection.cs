namespace javax.microedition.io {
    public interface HttpConnection : ContentConnection, StreamConnection, InputConnection, OutputConnection, Connection {
        string getURL();
        string getQuery();
        string getFile();
        string getHost();
        string getProtocol();
        string getRef();
        int getPort();
        void setRequestProperty(string arg0, string arg1);
        int getResponseCode();
        void setRequestMethod(string arg0);
        long getDate();
        string getHeaderField(int arg0);
        string getHeaderField(string arg0);
        string getHeaderFieldKey(int arg0);
        long getLastModified();
        long getExpiration();
        long getHeaderFieldDate(string arg0, long arg1);
        int getHeaderFieldInt(string arg0, int arg1);
        string getRequestProperty(string arg0);
        string getRequestMethod();
        string getResponseMessage();
    }
}

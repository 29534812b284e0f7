/*
 * Declares an HTTP content connection that exposes the URL and its parts, the request method and
 * request properties, the response code and message, and the response headers, read by index or by
 * name, either as raw strings or as int or date values with a caller-supplied default.
 */
namespace javax.microedition.io {
    public interface HttpConnection : ContentConnection, StreamConnection, InputConnection, OutputConnection, Connection {
        string getURL();
        string getQuery();
        string getFile();
        string getHost();
        string getProtocol();
        string getRef();
        int getPort();
        void setRequestProperty(string key, string value);
        int getResponseCode();
        void setRequestMethod(string method);
        long getDate();
        string getHeaderField(int n);
        string getHeaderField(string name);
        string getHeaderFieldKey(int n);
        long getLastModified();
        long getExpiration();
        long getHeaderFieldDate(string name, long def);
        int getHeaderFieldInt(string name, int def);
        string getRequestProperty(string key);
        string getRequestMethod();
        string getResponseMessage();
    }
}

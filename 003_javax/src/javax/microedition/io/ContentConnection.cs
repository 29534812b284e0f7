/*
 * Declares a stream connection that also reports its content type, encoding and length.
 */
namespace javax.microedition.io {
    public interface ContentConnection : StreamConnection, InputConnection, OutputConnection, Connection {
        string getType();
        string getEncoding();
        long getLength();
    }
}

/*
 * Declares how to open raw or data-typed input streams on a connection.
 */
namespace javax.microedition.io {
    public interface InputConnection : Connection {
        java.io.InputStream openInputStream();
        java.io.DataInputStream openDataInputStream();
    }
}

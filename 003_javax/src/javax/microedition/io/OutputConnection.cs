/*
 * Declares how to open raw or data-typed output streams on a connection.
 */
namespace javax.microedition.io {
    public interface OutputConnection : Connection {
        java.io.OutputStream openOutputStream();
        java.io.DataOutputStream openDataOutputStream();
    }
}

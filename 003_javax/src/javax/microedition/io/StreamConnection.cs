/*
 * Declares a stream connection type that combines the input, output and base connection
 * interfaces, adding no members of its own.
 */
namespace javax.microedition.io {
    public interface StreamConnection : InputConnection, OutputConnection, Connection {
    }
}

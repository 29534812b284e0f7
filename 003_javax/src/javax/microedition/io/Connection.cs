/*
 * Root connection contract whose only member is close.
 */
namespace javax.microedition.io {
    public interface Connection {
        void close();
    }
}

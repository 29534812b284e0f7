/*
 * Declares a callback that receives the connection on which a message arrived.
 */
namespace javax.wireless.messaging {
    public interface MessageListener {
        void notifyIncomingMessage( MessageConnection conn );
    }
}

/*
 * Declares a message whose payload is a byte array.
 */
namespace javax.wireless.messaging {
    public interface BinaryMessage : Message {
        byte[] getPayloadData();
        void setPayloadData(byte[] data);
    }
}

/*
 * Declares a message whose payload is a string.
 */
namespace javax.wireless.messaging {
    public interface TextMessage : Message {
        string getPayloadText();
        void setPayloadText(string data);
    }
}

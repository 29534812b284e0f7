using java.util;

namespace javax.wireless.messaging {
    /// <summary>
    /// Declares the base message, which has a settable address and a timestamp.
    /// </summary>
    public interface Message {
        string getAddress();
        Date getTimestamp();
        void setAddress(string addr);
    }
}

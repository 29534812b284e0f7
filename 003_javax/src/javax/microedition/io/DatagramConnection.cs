/*
 * Declares a packet connection whose datagrams come from newDatagram, either sized or backed by a
 * caller buffer and optionally addressed, then sent or received.
 */
namespace javax.microedition.io {
    public interface DatagramConnection : Connection {
        int getMaximumLength();
        int getNominalLength();
        Datagram newDatagram(byte[] buf, int size);
        Datagram newDatagram(byte[] buf, int size, string addr);
        Datagram newDatagram(int size);
        Datagram newDatagram(int size, string addr);
        void receive(Datagram dgram);
        void send(Datagram dgram);
    }
}

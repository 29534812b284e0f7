/*
 * Declares a stream connection whose baud rate can be read and set.
 */
namespace javax.microedition.io {
    public interface CommConnection : StreamConnection, InputConnection, OutputConnection, Connection {
        int getBaudRate();
        int setBaudRate(int baudrate);
    }
}

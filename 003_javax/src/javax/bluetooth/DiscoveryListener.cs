/*
 * Declares Bluetooth discovery callbacks: a device found, an inquiry finished, and service results
 * and completion tied together by a transaction id.
 */
namespace javax.bluetooth
{
    public interface DiscoveryListener
    {
        void deviceDiscovered( RemoteDevice btDevice, DeviceClass cod );
        void inquiryCompleted( int discType );
        void servicesDiscovered( int transID, ServiceRecord[] servRecord );
        void serviceSearchCompleted( int transID, int respCode );
    }
}

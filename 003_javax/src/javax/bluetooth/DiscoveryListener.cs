namespace javax.bluetooth
{
    public interface DiscoveryListener
    {
        void deviceDiscovered( RemoteDevice p0, DeviceClass p1 );
        void inquiryCompleted( int p0 );
        void servicesDiscovered( int p0, ServiceRecord[] p1 );
        void serviceSearchCompleted( int p0, int p1 );
    }
}

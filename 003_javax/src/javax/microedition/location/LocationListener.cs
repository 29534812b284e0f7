namespace javax.microedition.location
{
    // Summary:
    //     Interface for receiving the notifications from the LocationProvider.
    public abstract class LocationListener
    {
        // Summary:
        //     Update the application with the latest location information.
        //
        // Parameters:
        //   provider:
        //     The LocationProvider that generated the update.
        //
        //   location:
        //     The updated location.
        public abstract void locationUpdated(LocationProvider provider, Location location);

        public abstract void providerStateChanged(LocationProvider provider, int newState);
    }
}

namespace javax.microedition.location
{
    /// <summary>
    /// Interface for receiving the notifications from the LocationProvider.
    /// </summary>
    public abstract class LocationListener
    {
        /// <summary>
        /// Update the application with the latest location information.
        /// </summary>
        /// <param name="provider">The LocationProvider that generated the update.</param>
        /// <param name="location">The updated location.</param>
        public abstract void locationUpdated(LocationProvider provider, Location location);

        public abstract void providerStateChanged(LocationProvider provider, int newState);
    }
}

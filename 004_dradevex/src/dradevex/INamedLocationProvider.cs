using System;

namespace dradevex
{
    /// <summary>
    /// This class provides access to a list of named locations.
    /// </summary>
    public interface INamedLocationProvider : IDisposable
    {
        /// <summary>
        /// Gets the next location.
        /// </summary>
        INamedLocation moveNext();

        /// <summary>
        /// Resets the internal pointer back to the beginning of the list.
        /// </summary>
        void reset();
    }
}

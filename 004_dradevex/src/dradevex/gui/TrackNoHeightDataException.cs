/*
 * Exception type that adds no message or data beyond Exception's defaults.
 */
using System;

namespace dradevex.gui
{
    public class TrackNoHeightDataException : Exception
    {
        public TrackNoHeightDataException() : base() { }
    }

}

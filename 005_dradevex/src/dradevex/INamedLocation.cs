/*
 * Read-only view of one named place, also usable as a keyed record.
 */
using System;

namespace dradevex
{
    public interface INamedLocation : IBptreeDatabaseRecord
    {
        Coordinate getCoordinate();

        String getName();

        String getDescription();

        String getInfoUrl();
        String getCountryCode();

        LocationType getLocationType();
    }
}

/*
 * A keyed record: a string key plus a byte payload, as NamedLocation supplies.
 */
using System;


namespace dradevex
{
    public interface IBptreeDatabaseRecord
    {
        String getKey();
        byte[] getBytes();
    }
}

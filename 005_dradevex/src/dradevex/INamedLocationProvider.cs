/*
 * Disposable cursor over named places; moveNext returns null at the end.
 */
using System;

namespace dradevex
{
    public interface INamedLocationProvider : System.IDisposable
    {
        INamedLocation moveNext();

        void reset();

        NamedLocationProviderProperties getProperties();
    }
}

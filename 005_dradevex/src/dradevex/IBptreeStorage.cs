/*
 * Disposable store of byte records keyed by string, plus content info.
 */
using System;
namespace dradevex
{
    public interface IBptreeStorage : System.IDisposable
    {
        void addRecord(System.String key, byte[] data);

        void setContentInfo(string contentid, int remoteKeynr);

    }
}

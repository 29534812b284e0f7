/*
 * Disposable sink that accepts named places one at a time.
 */
namespace dradevex
{
    public interface INamedLocationStorage : System.IDisposable
    {
        void addRecord(INamedLocation loc);
    }
}

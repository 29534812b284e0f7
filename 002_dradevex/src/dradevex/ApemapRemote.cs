/*
 * Wraps a native CApemapRemote pointer in a protected field for subclasses.
 */
namespace dradevex
{
    public class ApemapRemote
    {
		protected unsafe CApemapRemote *mNative;
    }
}

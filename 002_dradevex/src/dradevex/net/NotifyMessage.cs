/*
 * Holds a native pointer. With no constructor, mNative starts null.
 */
namespace dradevex.net
{
	public class NotifyMessage{
		public unsafe CNotifyMessage *mNative;
	}
}

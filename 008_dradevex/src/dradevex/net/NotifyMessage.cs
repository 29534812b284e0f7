/*
 * Managed side of a partial class holding a pointer to a native notify message.
 */
namespace dradevex.net {

public partial class NotifyMessage {

public unsafe CNotifyMessage* mNative;

/// <summary>
/// Suppresses finalization before running the finalizer directly, so cleanup runs now rather than
/// later from the garbage collector.
/// </summary>
public void __dtor() {
   System.GC.SuppressFinalize(this);
   Finalize();
}
}
}

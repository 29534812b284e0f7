namespace dradevex.net {

// Type
public partial class NotifyMessage {

// Variable ()
public unsafe CNotifyMessage* mNative;

// Destructor ()
public void __dtor() {
   // Explicit teardown path; after it the collector no longer finalizes this message.
   System.GC.SuppressFinalize(this);
   Finalize();
}
}
}

/*
 * Holds native pointers; __dtor suppresses the collector's finalizer and then calls Finalize
 * directly.
 */
namespace dradevex.music {

public partial class NoteProvider {

public unsafe INoteProvider* mNative;

public unsafe boost.bd* mNativeShared;

public void __dtor() {
   System.GC.SuppressFinalize(this);
   Finalize();
}
}
}

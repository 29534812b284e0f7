/*
 * Wraps a native pointer; __dtor suppresses the collector's finalizer and then calls Finalize
 * itself.
 */
namespace dradevex.music {

public partial class NoteCollection : NoteProvider {

public unsafe CNoteCollection* mNative;

public bool mFree;

public void __dtor() {
   System.GC.SuppressFinalize(this);
   Finalize();
}
}
}

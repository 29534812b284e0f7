/*
 * Declares its own mNative, which hides NoteCollection's; __dtor calls Finalize directly.
 */
namespace dradevex.music {

public partial class Track : NoteCollection {

public unsafe CTrack* mNative;

public bool mFree;

public void __dtor() {
   System.GC.SuppressFinalize(this);
   Finalize();
}
}
}

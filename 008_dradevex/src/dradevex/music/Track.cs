namespace dradevex.music {

// Type
public partial class Track : NoteCollection {

// Variable ()
public unsafe CTrack* mNative;

// Variable (bool  mFree;)
public bool mFree;

// Destructor ()
public void __dtor() {
   // Track hides the base __dtor, so calling through a NoteCollection reference runs the base
   // version instead.
   System.GC.SuppressFinalize(this);
   Finalize();
}
}
}

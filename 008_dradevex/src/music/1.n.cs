namespace dradevex.music {

// Type
public partial class NoteProvider /*: Object*/ {

// Variable ()
public unsafe dradevex.music.INoteProvider* mNative;

// Variable ()
public unsafe boost.bd* mNativeShared;

// Destructor ()
public void __dtor() {
   // Suppressing finalization first keeps the garbage collector from running Finalize a second
   // time after this explicit teardown.
   System.GC.SuppressFinalize(this);
   Finalize();
}
}
}
namespace dradevex.music {

// Type
public partial class NoteCollection : NoteProvider {

// Variable ()
public unsafe CNoteCollection* mNative;

// Variable (bool  mFree;)
public bool mFree;

// Destructor ()
public void __dtor() {
   // Same order as in NoteProvider: suppress, then finalize once, so native cleanup runs a single
   // time.
   System.GC.SuppressFinalize(this);
   Finalize();
}
}
}
namespace dradevex.music {

// Type
public partial class Pattern /*: Object*/ {

// Variable ()
public unsafe CPattern* mNative;

// Variable (bool  mFree;)
public bool mFree;

// Destructor ()
public void __dtor() {
   // Finalization is suppressed before the explicit call so the native pattern is not released
   // twice.
   System.GC.SuppressFinalize(this);
   Finalize();
}
}
}
namespace dradevex.music {

// Type
public partial class InstrumentMoniker /*: Object*/ {

// Variable ()
public unsafe CInstrumentMoniker* mNative;

// Variable (bool  mFree;)
public bool mFree;

// Destructor ()
public void __dtor() {
   // Suppress before Finalize; reversing the order leaves a window where the collector could also
   // finalize.
   System.GC.SuppressFinalize(this);
   Finalize();
}
}
}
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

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

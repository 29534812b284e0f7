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

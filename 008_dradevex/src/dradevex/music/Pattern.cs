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

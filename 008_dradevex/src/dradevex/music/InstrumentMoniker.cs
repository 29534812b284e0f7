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

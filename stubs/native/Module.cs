// Stand-in for the native module's C runtime start-up (001_ApemapNetIsland/src/ApemapNetIsland/Module.cs
// is the decompiled C++ start-up code, which cannot compile): apemap_net.init()/uninit() call it.
// The native library is not part of this tree, so there is nothing to start; no logic.
namespace dradevex
{
    internal static class Module
    {
        internal static void __crt_dll_initialize() { }
        internal static void __crt_dll_terminate() { }
    }
}

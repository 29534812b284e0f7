// Stand-in for the native library's C++ types that the decompiled wrapper classes in 002_dradevex
// point to (field `mNative`). The native library is not part of this tree: these are empty structs,
// so the wrappers compile; nothing here holds logic.
namespace dradevex
{
    public struct CProperties { }
    public struct CApemapRemote { }
    public struct Device_t { }
    public struct Manufacturer_t { }
    public struct DeviceList_t { }
    public struct CGpxTrackPointRaw { }
    public struct CGpxTrackRaw { }
    public struct CGpxTrackCollectionRaw { }
    public struct CMapImageSplitter { }
    public struct CMessageManager { }
    public struct CProgressDlg { }
    public struct CPluginManager { }
    public struct CNotifyMessage { }
}


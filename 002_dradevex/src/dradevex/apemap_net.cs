/*
 * Declares managed wrappers that each hold one native pointer, to a device, vendor, device list,
 * GPX track point, track, track collection or map image splitter. Each constructor stores the
 * given pointer unchanged, with no copy, and sets mFree to false, so every new wrapper starts with
 * that flag cleared.
 */
using System.Runtime.InteropServices;

namespace dradevex
{
	public partial class Device{
		public unsafe Device_t* mNative;
		public bool mFree;
		public unsafe Device( Device_t* native )
		{
			mNative = native;
			mFree = false;
		}
	}
	
	
	public partial class Vendor{
		public unsafe Manufacturer_t* mNative;
		public bool mFree;
		public unsafe Vendor( Manufacturer_t* native )
		{
			mNative = native;
			mFree = false;
		}
	}
	
	
	public partial class DeviceList{
		public unsafe DeviceList_t* mNative;
		public bool mFree;
		public unsafe DeviceList( DeviceList_t* native )
		{
			mNative = native;
			mFree = false;
		}
	}
	
	public class GpxTrackPointRaw{
		public unsafe CGpxTrackPointRaw* mNative;
		public bool mFree;
		public unsafe GpxTrackPointRaw( CGpxTrackPointRaw* native )
		{
			mNative = native;
			mFree = false;
		}
	}


	public class GpxTrackRaw{
		public unsafe CGpxTrackRaw* mNative;
		public bool mFree;
		public unsafe GpxTrackRaw( CGpxTrackRaw* native )
		{
			mNative = native;
			mFree = false;
		}
	}


	public class GpxTrackCollectionRaw{
		public unsafe CGpxTrackCollectionRaw* mNative;
		public bool mFree;
		public unsafe GpxTrackCollectionRaw( CGpxTrackCollectionRaw* native )
		{
			mNative = native;
			mFree = false;
		}
	}
	
	
	public class MapImageSplitter{
		public unsafe CMapImageSplitter* mNative;
		public bool mFree;
		public unsafe MapImageSplitter( CMapImageSplitter* native )
		{
			mNative = native;
			mFree = false;
		}
		
		/// <summary>
		/// The U1 attribute marshals the bool as a single byte when this method is called through
		/// native interop.
		/// </summary>
		public void dbgSetExternalEncryptMode( [MarshalAs( UnmanagedType.U1 )] bool encrypt )
		{
		}
	}
}


/// <summary>
/// Holds a double inside a reference-type object, so one value can be shared and changed through a
/// reference.
/// </summary>
internal class __boxed_System_Double
{
	public double value;

	public __boxed_System_Double()
	{
	}
}

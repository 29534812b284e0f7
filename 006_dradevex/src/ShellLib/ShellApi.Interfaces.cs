/*
 * COM interop declarations for Windows shell interfaces: IShellFolder for navigating the namespace
 * through item ID lists, IFolderFilter and IFolderFilterSite for filtering the items a shell
 * folder view shows, and IMalloc for the shell allocator. All derive from IUnknown, and the
 * methods are listed in native vtable order. With PreserveSig, HRESULTs come back as int values
 * instead of being raised as exceptions.
 */
using System;
using System.Runtime.InteropServices;

namespace ShellLib
{
	/// <summary>
	/// Method order must match the native vtable; reordering would call the wrong slots.
	/// </summary>
	[ ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("000214E6-0000-0000-C000-000000000046") ]
	public interface IShellFolder
	{
		/// <summary>
		/// pchEaten and pdwAttributes are in-out, and the returned pidl belongs to the caller, who
		/// frees it through the shell allocator.
		/// </summary>
		[PreserveSig]
		int ParseDisplayName( IntPtr hwnd, IntPtr pbc,
			[MarshalAs(UnmanagedType.LPWStr)] string pszDisplayName, ref UInt32 pchEaten, out IntPtr ppidl, ref UInt32 pdwAttributes);
		[PreserveSig]
		int EnumObjects( IntPtr hwnd, int grfFlags, out IntPtr ppenumIDList);
		[PreserveSig]
		int BindToObject( IntPtr pidl, IntPtr pbc, Guid riid, out IntPtr ppv);
		[PreserveSig]
		int BindToStorage( IntPtr pidl, IntPtr pbc, Guid riid, out IntPtr ppv);
		[PreserveSig]
		int CompareIDs( int lParam, IntPtr pidl1, IntPtr pidl2);
		[PreserveSig]
		int CreateViewObject( IntPtr hwndOwner, Guid riid, out IntPtr ppv);
		/// <summary>
		/// SizeParamIndex 0 tells the marshaller that cidl holds the length of apidl.
		/// </summary>
		[PreserveSig]
		int GetAttributesOf(uint cidl, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex=0)] IntPtr[] apidl,
			ref UInt32 rgfInOut);
		[PreserveSig]
		int GetUIObjectOf( IntPtr hwndOwner, uint cidl, IntPtr[] apidl, Guid riid, 
			ref UInt32 rgfReserved, out IntPtr ppv);
		/// <summary>
		/// The name comes back in a STRRET, which must be converted to a string by the caller.
		/// </summary>
		[PreserveSig]
		int GetDisplayNameOf( IntPtr pidl, uint uFlags, out ShellApi.STRRET pName);
		[PreserveSig]
		int SetNameOf( IntPtr hwnd, IntPtr pidl, 
			[MarshalAs(UnmanagedType.LPWStr)] string pszName, uint uFlags, out IntPtr ppidlOut);
	}


	[
	ComImport(), 
	Guid("9CC22886-DC8E-11d2-B1D0-00C04F8EEB3E"),
	 InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
	]
	public interface IFolderFilter // basically an accept/reject shell contract
	{
		// Return S_OK = accept, S_FALSE = reject have no intertest in cases where the shell is asking for
		// a directtory,link, link folder, it only is concerned with items inside a 'folder' 
		[PreserveSig]
			int ShouldShow(
				[MarshalAs(UnmanagedType.Interface)]object psf,
				IntPtr pidlFolder,
				IntPtr pidlItem);

			//return S_OK without setting pgrfFlags and will assume all items are ok
			[PreserveSig]
			int GetEnumFlags(
				[MarshalAs(UnmanagedType.Interface)]object psf,
				IntPtr pidlFolder,
				IntPtr phwnd,
				out UInt32 pgrfFlags);
	}
	[
	ComImport(),
	Guid("C0A651F5-B48B-11d2-B5ED-006097C686F6"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
	]
	public interface IFolderFilterSite  // not normaly needed since it appears to get the branched
	{   // site option but just makes things more consistant while using IshellFolder 
		/// <summary>
		/// punk receives the object implementing IFolderFilter.
		/// </summary>
		[ PreserveSig]
		int SetFilter(
			[MarshalAs(UnmanagedType.Interface)] object punk);
	}

	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown), 
	Guid("00000002-0000-0000-C000-000000000046") ]
	public interface IMalloc
	{
		[PreserveSig]
		IntPtr Alloc( uint cb);

		[PreserveSig]
		IntPtr Realloc( IntPtr pv, uint cb);
		
		/// <summary>
		/// Frees memory from this allocator, such as pidls returned by IShellFolder.
		/// </summary>
		[PreserveSig]
		void Free( IntPtr pv);

		[PreserveSig]
		uint GetSize( IntPtr pv);
		
		/// <summary>
		/// Returns 1 if this allocator owns pv, 0 if not, and -1 if it cannot tell.
		/// </summary>
		[PreserveSig]
		short DidAlloc( IntPtr pv);

		[PreserveSig]
		void HeapMinimize();
	}
}

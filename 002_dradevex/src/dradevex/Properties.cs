/*
 * Wraps a native CProperties pointer as an IValueSource, and provides static init and uninit calls
 * that forward to Module.
 */
namespace dradevex
{
	public partial class Properties : IValueSource
	{
		public unsafe CProperties *mNative;
		public bool mFree;
		
		public unsafe Properties( CProperties *native )
		{
			mNative = native;
			mFree = false;
		}
	}


	public partial class apemap_net
	{
		/// <summary>
		/// Each of init and uninit makes a single static Module call.
		/// </summary>
		public static void init()
		{
			Module.__crt_dll_initialize();
		}
		
		public static void uninit()
		{
			Module.__crt_dll_terminate();
		}
	}
}

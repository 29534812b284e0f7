/*
 * Declares wrappers over native message-manager, progress-dialog and plugin-manager pointers. It
 * also declares an IProgressDlg interface that a caller implements to show progress, and numeric
 * enums for notification reasons and sub-reasons. Each wrapper constructor stores the passed
 * pointer unchanged and sets mFree to false.
 */
namespace dradevex
{
	public class MessageManagerBase
	{
		public unsafe CMessageManager *mNative;
		public bool mFree;
		/// <summary>
		/// Static, so this one slot is shared by every instance of the class, and it starts out
		/// null.
		/// </summary>
		private static MessageManagerBase mInstance = null;
		
		public unsafe MessageManagerBase( CMessageManager *native )
		{
			mNative = native;
			mFree = false;
		}
	}
	
	
	public class ProgressDlg
	{
		public unsafe CProgressDlg *mNative;
		public bool mFree;
    	public IProgressDlg   mProgressDlg;
		private static ProgressDlg mInstance = null;
		
		public unsafe ProgressDlg( CProgressDlg *native )
		{
			mNative = native;
			mFree = false;
		}
		
		public void setCallback( IProgressDlg dlg )
		{
		}
	}


	public class PluginManager
	{
		public unsafe CPluginManager *mNative;
		public bool mFree;
		
		public unsafe PluginManager( CPluginManager *native )
		{
			mNative = native;
			mFree = false;
		}
	}


	/// <summary>
	/// setProgress takes the current value and its maximum, so 25 and 100 describes a quarter done.
	/// </summary>
	public interface IProgressDlg
	{
		void show();
		void hide();
		void setTitel( string str );
		void setText1( string str );
		void setProgress( int progress_value, int max_progress_value );
	}
}


namespace dradevex.net
{
	/// <summary>
	/// Each member has an explicit value, so reordering the members leaves every integer code
	/// unchanged; the sub-reasons below work the same way.
	/// </summary>
	public enum NotifyReasons_t
	{
		REASON_UNKOWN = 0,
		REASON_ANY = 1,
		CHANGE_BEGIN = 2,
		CHANGE_END = 3,
		PROGRESS = 4,
		AUDIOPLAYER = 5
	}

	public enum NotifySubReasons_t
	{	
		SUB_REASON_UNKOWN = 0,
	    SUB_REASON_ANY = 1,
	    INSERT_NOTEPROVIDER = 2,
	    DELETE_NOTEPROVIDER = 3,
	    CHANGE_PROPERTY = 4,
	    PROGRESS_START = 5,
	    PROGRESS_CHANGE = 6,
	    PROGRESS_END = 7,
	    PROGRESS_SET_TITEL = 8,
	    PROGRESS_SET_TEXT = 9,
	    AUDIOPLAYER_POS_CHANGED = 10,
	};
}

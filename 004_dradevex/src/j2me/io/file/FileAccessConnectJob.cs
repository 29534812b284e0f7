/*
 * Runs as a job that opens a file access for a URL and prepares the first page of its directory
 * browser. On success it tells the job context it has finished, and getFileAccess then returns the
 * opened access. Security and I/O failures are reported to the context as error messages rather
 * than thrown.
 */
using j2me.lang;
using java.io;
using java.util;
using javax.microedition.io.file;
using pelvabex.notifications;
using pelvabex.util;

namespace j2me.io.file
{	
	public class FileAccessConnectJob: StartableJob	
	{		
		public FileAccessConnectJob(string url)
		{
			mUrl = url;
		}

		private IFileAccess mFileAccess;
		private Page mNextPage;

		private string mUrl;
		
		override public void execute(JobContext job_queue_manager)
		{
			try
			{
				// The access is stored before the page is created, so if page creation fails,
				// getFileAccess still returns the opened access; before execute runs, it returns
				// null.
				mFileAccess = FileAccessFactory.createFileAccessForUrl(mUrl);
				mNextPage = mFileAccess.createDirectoryBrowser().createPage(null);
				job_queue_manager.finish();
			}
			catch (System.Security.SecurityException)
			{
				job_queue_manager.showError("No permission now to handle file access. Please continue after restarting the application");
			}
			catch (IOException e)
			{
				job_queue_manager.showError("Can not connect! " + e.Message);
			}
		}

		public void setNotificationManager(NotificationManager _notification_manager)
		{
			throw new NotImplementedDebugException();
		}

		public IFileAccess getFileAccess()
		{
			return mFileAccess;
		}
	}
}

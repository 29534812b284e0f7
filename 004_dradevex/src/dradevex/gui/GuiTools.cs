/*
 * Runs an action on a thread-pool thread while the activity indicator is shown, pumping UI
 * messages every 100 ms until the action ends or an optional callback returns false.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using dradevex.gui.progress;

namespace dradevex.gui
{
	public class GuiTools
	{
		public static void ExecuteBackgroundTaskWait(Control parent, string title, Action task) {
			ExecuteBackgroundTaskWait(parent,title,task,null);
		}
		public static void ExecuteBackgroundTaskWait(Control parent, string title, Action task, Func<IGuiProgress,bool> waitAction) {
			Exception lastException = null;
			try {
				ActivityIndicatorView.me().Show(parent,title);
				bool waiting = true;
				ThreadPool.QueueUserWorkItem((a) => {
					try {
						task();
					} catch (Exception ex) {
						lastException = ex;
					}
					waiting = false;
				});
				while(waiting) {
					Application.DoEvents();
					Thread.Sleep(100);
					// Returning false only ends the wait; the task keeps running in the
					// background.
					if (waitAction != null && !waitAction(ActivityIndicatorView.me())) {
						break;
					}
				}
			} catch (Exception ex) {
				Log.logErrorUi(ex.Message,ex);
			} finally {
				ActivityIndicatorView.me().Hide();
				// A task exception is rethrown only after the indicator is hidden, and only if it
				// was caught before waiting ended.
				if (lastException != null) {
					throw lastException;
				}
			}
		}

	}
}

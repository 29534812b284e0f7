/*
 * Implements a Java-style Timer with one System.Threading.Timer per scheduled task, tracked in
 * usedTimers under its lock so that cancel can dispose all of them. Tasks run on thread-pool
 * threads. A task with period zero or less runs once, after which its timer is removed and
 * disposed. Otherwise the task repeats every period milliseconds until it is cancelled.
 */
using System.Threading;

namespace java.util {
	public class Timer : java.lang.ObjectJava
	{
		List<System.Threading.Timer> usedTimers = new List<System.Threading.Timer>();
		
		public Timer() {
			// nothing
		}

		public virtual void cancel() {
			lock (usedTimers) {
				usedTimers.ForEach(item=>{item.Dispose();});
				usedTimers.Clear();
			}
		}

		public virtual int purge() {
			return 0;
		}

		internal void cancelTimerTask(TimerTask task)
		{
			// Does nothing if the task has no live timer; otherwise it disposes the timer, unlists
			// it and clears the task's reference.
			if (task.CsharpTimer != null) {
				task.CsharpTimer.Dispose();
				usedTimers.Remove(task.CsharpTimer);
				task.CsharpTimer = null;
			}	
		}
		
		public virtual void schedule(TimerTask task, long delay) {
			// A period of -1 means the timer never repeats.
			schedule(task, delay, -1);
		}

		public virtual void schedule(TimerTask task, long startDelay, long period) {
			System.Threading.Timer tm = null;
			task.JavaTimer = this;
			lock (usedTimers) {
			// The timer is created and listed inside the lock, so a callback that fires at once
			// waits at its own lock until tm is assigned and added.
			tm = new System.Threading.Timer (
				new TimerCallback((a)=>{
				                  	
					task.run();
	
					if (period <= 0) {
						lock (usedTimers) {
							usedTimers.Remove(tm);
							tm.Dispose();
						}
					}
				}),
				null,
				startDelay,
				period);
			task.CsharpTimer = tm;
				usedTimers.Add(tm);
			}
		}

	}
}

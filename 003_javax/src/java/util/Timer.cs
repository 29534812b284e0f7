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
			if (task.CsharpTimer != null) {
				task.CsharpTimer.Dispose();
				usedTimers.Remove(task.CsharpTimer);
				task.CsharpTimer = null;
			}	
		}
		
		public virtual void schedule(TimerTask p0, long p1) {
			schedule(p0, p1, -1);
		}

		public virtual void schedule(TimerTask p0, long startDelay, long intervall) {
			System.Threading.Timer tm = null;
			p0.JavaTimer = this;
			lock (usedTimers) {
			tm = new System.Threading.Timer (
				new TimerCallback((a)=>{
				                  	
					p0.run();
	
					if (intervall <= 0) {
						lock (usedTimers) {
							usedTimers.Remove(tm);
							tm.Dispose();
						}
					}
				}),
				null,
				startDelay,
				intervall);
			p0.CsharpTimer = tm;
				usedTimers.Add(tm);
			}
		}

	}
}

/*
 * Emulates a Java-style thread on top of System.Threading.Thread. Every public constructor creates
 * a new managed thread whose entry point sets the invariant culture, then runs either the supplied
 * Runnable or this object's overridable run. Interruption is tracked in a static weak table keyed
 * by managed thread: interrupt adds an entry, interrupted removes it and isInterrupted reads it.
 * currentThread returns a new wrapper around the calling managed thread on every call.
 */
namespace java.lang
{
	using System;
	using System.Threading;
	using System.Runtime.CompilerServices;
	using java.lang;

	public class Thread : ObjectJava, Runnable
	{
        protected System.Threading.Thread internalThread;
        protected Runnable runner;
        /// <summary>
        /// A managed thread present as a key is marked interrupted. Weak keys let finished threads
        /// be collected without an explicit removal.
        /// </summary>
        private static readonly ConditionalWeakTable<System.Threading.Thread, System.Threading.Thread> interruptedThreads = new ConditionalWeakTable<System.Threading.Thread, System.Threading.Thread>();

        private void runWithInvariantCulture()
        {
            // Setting the invariant culture first makes number and date formatting inside the
            // thread's code independent of the machine culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            // A supplied Runnable takes precedence. Without one, run executes, which a subclass
            // may override.
            if (runner != null)
            {
                runner.run();
            }
            else
            {
                run();
            }
        }

		public Thread(Runnable runnable, string name)
            : this(runnable)
		{
			internalThread.Name = name;
		}

		// Constructors
		public Thread(string name) : this()
		{
			internalThread.Name = name;
		}
		/// <summary>
		/// The priority on the 1-10 scale, default 5. It is stored separately because the managed
		/// ThreadPriority has only five levels.
		/// </summary>
		protected int priority = 5;
		public Thread()
		{
            ThreadStart ts = new ThreadStart(runWithInvariantCulture);

			internalThread = new System.Threading.Thread(ts);
		}

        /// <summary>
        /// Wraps an existing managed thread without creating or starting one. currentThread uses
        /// it, so runner stays null.
        /// </summary>
        private Thread(System.Threading.Thread internalThread)
        {
            this.internalThread = internalThread;
        }

		public Thread(Runnable runnable)
		{
            ThreadStart ts = new ThreadStart(runWithInvariantCulture);

			runner = runnable;
			internalThread = new System.Threading.Thread(ts);
		}

		public Thread(ThreadGroup grp, Runnable run)
			: this(run)
		{
			
		}

		public Thread(ThreadGroup grp, Runnable run, string name)
			: this(run, name)
		{
			
		}

		public Thread(ThreadGroup grp, string name)
			: this(name)
		{
			
		}
        
		public Thread(ThreadGroup grp, Runnable run, string name, long stacksize)
			: this(run, name)
		{
		}

		public static Thread currentThread()
		{
			System.Threading.Thread cur = System.Threading.Thread.CurrentThread;
			return new Thread(cur);
		}

		public virtual bool isInterrupted()
		{
			// True when interrupt left a table entry that interrupted has not yet removed, or when
			// the managed thread's state is exactly Aborted.
			return interruptedThreads.TryGetValue(internalThread, out _) || internalThread.ThreadState == ThreadState.Aborted;
		}

		public virtual void run()
		{
		}

		public virtual string getName()
		{
			return internalThread.Name;
		}

        public override string toString()
        {
			return internalThread.ToString();
        }

		public static void dumpStack()
		{
            try
            {
                // Throwing and catching captures the current stack trace, which is then printed to
                // the console.
                throw new System.Exception();
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e.StackTrace);
            }
		}
		public virtual void setDaemon(bool isDaemon)
		{
            internalThread.IsBackground = isDaemon;
		}

		public virtual void setPriority(int priority)
		{
            // Maps the value to a managed priority first, then stores the original value so
            // getPriority returns it unchanged.
            internalThread.Priority = getPriority(priority);
            this.priority = priority;
		}
        
        public virtual void start()
		{
			internalThread.Start();
		}

		public static int activeCount()
		{
            return 0;
		}
		public virtual void checkAccess()
		{
            
		}
		public virtual int countStackFrames()
		{
            return 0;
		}
		public virtual void destroy()
		{
		}
        
		public virtual long getId()
		{
            // The ManagedThreadId, widened to long.
            return internalThread.ManagedThreadId;
		}
        
        public virtual int getPriority()
		{
            return priority;
		}

        public static bool holdsLock(ObjectJava obj)
		{
			// Checks whether the calling thread holds the monitor on obj, as taken by lock or
			// Monitor.Enter.
			return Monitor.IsEntered(obj);
		}

        public virtual void interrupt()
		{
			// GetValue adds the thread as a key if it is absent and leaves an existing entry
			// alone, so repeated interrupts need no check. The managed Interrupt then raises
			// ThreadInterruptedException when the target is blocked, or next blocks, in a wait,
			// sleep or join.
			interruptedThreads.GetValue(internalThread, t => t);
			internalThread.Interrupt();
		}
        public static bool interrupted()
		{
            // Remove both reports and clears the calling thread's flag, so a second call returns
            // false until the next interrupt.
            return interruptedThreads.Remove(System.Threading.Thread.CurrentThread);
		}

        public virtual bool isAlive()
		{
			return internalThread.IsAlive;
		}
		public virtual bool isDaemon()
		{
            return internalThread.IsBackground;
		}
        public virtual void join(long timeout, int nanos)
		{
			// Zero timeout with zero nanos waits without limit. Otherwise only timeout, cast to
			// int milliseconds, bounds the wait.
			internalThread.Join(timeout == 0 && nanos == 0 ? Timeout.Infinite : (int)timeout);
		}

        public virtual void join()
		{
			internalThread.Join();
		}

        public virtual void join(long timeout)
		{
			// Zero means wait without limit. For example, join(0) blocks until the thread ends,
			// while join(500) waits at most 500 ms.
			internalThread.Join(timeout == 0 ? Timeout.Infinite : (int)timeout);
		}

		public virtual void setName(string name)
		{
            internalThread.Name = name;
		}
		public static void sleep(long timeout)
		{
            // The long timeout is cast to int milliseconds.
            System.Threading.Thread.Sleep((int)timeout);
		}
        
        public static void yield()
		{
			// Sleeping 1 ms gives up the rest of the current time slice.
			System.Threading.Thread.Sleep(1);
		}

        protected ThreadPriority getPriority(int priority)
        {
            // Buckets priorities into five levels: below 3 is Lowest, 3-4 BelowNormal, 5-6 Normal,
            // 7-8 AboveNormal, and 9 or more Highest. For example, the default 5 maps to Normal.
            if (priority < 3)
            {
                return ThreadPriority.Lowest;
            }
            else if (priority < 5)
            {
                return ThreadPriority.BelowNormal;
            }
            else if (priority < 7)
            {
                return ThreadPriority.Normal;
            }
            else if (priority < 9)
            {
                return ThreadPriority.AboveNormal;
            }

            return ThreadPriority.Highest;
        }

    }
}

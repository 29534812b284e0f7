using System;
using System.Threading;

namespace dradevex.Threading
{
	/// <summary>
	/// Encapsulates a thread.
	/// </summary>
	public class ThreadNative : ThreadBase
	{
        protected Thread thread = null;

        protected ThreadNative()
        {
        }

		/// <summary>
		/// This constructor creates an instance of the Thread class.
		/// </summary>
		/// <param name="routine">Parameterless method for thread to execute.</param>
		public ThreadNative(ThreadStart routine)
		{
			thread = new Thread(routine);
		}

        public override string Name
        {
            get
            {
                return thread.Name;
            }
            set
            {
                thread.Name = value;
            }
        }

        /// <summary>
        /// Causes the operating system to change the state of the current instance to Running.
        /// </summary>
        public override void Start()
        {
            thread.Start();
        }

        /// <summary>
        /// Causes the operating system to change the state of the current instance to Running.
        /// </summary>
        public void Start(object param)
        {
            thread.Start(param);
        }

        /// <summary>
        /// Blocks the calling thread until the thread represented by this instance
        /// terminates or the specified time elapses, while continuing to perform
        /// standard COM and SendMessage pumping.
        /// </summary>
        /// <param name="timeout">Time of wait for the thread to finish.</param>
        /// <returns>true if the thread terminated; false if the thread has not terminated
        /// after the amount of time specified by timeout.</returns>
        public override Boolean Join(TimeSpan timeout)
        {
            return this.thread.Join(timeout);
        }

        /// <summary>
        /// Blocks the calling thread until the thread represented by this instance terminates,
        //  while continuing to perform standard COM and SendMessage pumping.
        /// </summary>
        public void Join()
        {
            this.thread.Join();
        }

        /// <summary>
        /// Blocks the calling thread until the thread represented by this instance
        /// terminates or the specified time elapses, while continuing to perform standard
        /// COM and SendMessage pumping.
        /// </summary>
        /// <param name="timeout_ms">Time of wait for the thread to finish in milliseconds.</param>
        /// <returns>true if the thread terminated; false if the thread has not terminated
        /// after the amount of time specified by timeout.</returns>
        public Boolean Join(Int32 timeout_ms)
        {
            return this.thread.Join(timeout_ms);
        }

        /// <summary>
        /// Raises a ThreadAbortException in the thread on which it is invoked, to begin
        //the process of terminating the thread.
        /// </summary>
        public override void Terminate()
        {
            this.thread.Abort();
        }

        /// <summary>
        /// Gets a value indicating the execution status of the current
        /// Thread instance.
        /// </summary>
        public Boolean IsAlive
        {
            get
            {
                return this.thread.IsAlive;
            }
        }

        /// <summary>
        /// Get the system thread object 
        /// </summary>
        /// <returns>thread</returns>
        public override System.Threading.Thread GetSystemThread()
        {
            return this.thread;
        }
	}//end of class
}//end of namespace

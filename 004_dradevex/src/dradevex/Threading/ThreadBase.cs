using System;

namespace dradevex.Threading
{
    /// <summary>
    /// Base of the thread classes: Stop waits for the end and terminates the thread after the timeout.
    /// </summary>
    public abstract class ThreadBase : IThread
    {
        public abstract string Name { get; set; }
        public abstract void Start();
        public abstract bool Join(TimeSpan timeout);
        public abstract void Terminate();
        public abstract System.Threading.Thread GetSystemThread();

        public virtual void Stop(TimeSpan timeout)
        {
            if (!Join(timeout))
            {
                Terminate();
            }
        }

        public virtual bool IsStopped()
        {
            return !GetSystemThread().IsAlive;
        }
    }
}

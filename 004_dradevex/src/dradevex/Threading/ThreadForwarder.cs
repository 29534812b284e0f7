using System;
using System.Threading;
using System.Diagnostics;
using dradevex.util;

namespace dradevex.Threading
{
    public class ThreadForwarder : IThread
    {
        private IThread thread;

        public ThreadForwarder(IThread thread)
        {
            this.SetForwarderThread(thread);
        }


        /// <summary>
        /// For later inheritance, when the IThread.thread is not availabile instantly.
        /// To be able set this thread later, on a custom implementation and constructor
        /// of an inheriting class.
        /// </summary>
        public ThreadForwarder()
        {
        }
        protected void SetForwarderThread(IThread t)
        {
            Debug.Assert(t != null);
            this.thread = t;
        }

        public string Name { set { thread.Name = value; } get { return thread.Name; } }
        public void Start() { thread.Start(); }
        public void Stop(TimeSpan timeout) { thread.Stop(timeout); }
        public bool Join(TimeSpan timeout) { return thread.Join(timeout); }
        public void Terminate() { thread.Terminate(); }
        public bool IsStopped() { return thread.IsStopped(); }

        public System.Threading.Thread GetSystemThread()
        {
            return thread.GetSystemThread();
        }
    }
}

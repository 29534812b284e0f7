using System;

namespace dradevex.Threading
{
    /// <summary>
    /// A thread that can be started, stopped, joined and terminated.
    /// </summary>
    public interface IThread
    {
        string Name { get; set; }
        void Start();
        void Stop(TimeSpan timeout);
        bool Join(TimeSpan timeout);
        void Terminate();
        bool IsStopped();
        System.Threading.Thread GetSystemThread();
    }
}

/*
 * Runs the routine inside a handler on the system thread held in the inherited field thread. A
 * ThreadAbortException ends the thread quietly; any other exception is logged with the thread's
 * name.
 */
using System;
using System.Threading;

namespace dradevex.Threading
{
    /// <summary>
    /// A background thread whose routine's exceptions are logged instead of ending the program.
    /// </summary>
    public class ProtectedThread : ThreadNative
    {
        public ProtectedThread(ThreadStart routine)
        {
            thread = new Thread(() =>
            {
                try
                {
                    routine();
                }
                catch (ThreadAbortException)
                {
                }
                catch (Exception e)
                {
                    Log.logErrorNoUi("Thread " + thread.Name + ": " + e);
                }
            });
            thread.IsBackground = true;
        }

        /// <summary>
        /// Another name for Terminate of the base class.
        /// </summary>
        public void Abort()
        {
            Terminate();
        }
    }
}

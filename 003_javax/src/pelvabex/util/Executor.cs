using System;
using System.Collections.Generic;
using System.Threading;
using dradevex;

namespace pelvabex.util
{
    /// <summary>
    /// Runs queued tasks one after another on one background worker thread. A task's exception
    /// is logged, not thrown; the worker does not keep the process alive.
    /// </summary>
    public class Executor
    {
        private static readonly Queue<java.lang.Runnable> mTasks = new Queue<java.lang.Runnable>();
        private static System.Threading.Thread mWorker;

        /// <summary>
        /// Starts the worker thread (once).
        /// </summary>
        public static void initStatic()
        {
            lock (mTasks)
            {
                if (mWorker != null)
                    return;
                mWorker = new System.Threading.Thread(work);
                mWorker.IsBackground = true;
                mWorker.Name = "Executor";
                mWorker.Start();
            }
        }

        /// <summary>
        /// Queues a task.
        /// </summary>
        public static void exec(java.lang.Runnable task)
        {
            lock (mTasks)
            {
                mTasks.Enqueue(task);
                Monitor.Pulse(mTasks);
            }
        }

        private static void work()
        {
            while (true)
            {
                java.lang.Runnable task;
                lock (mTasks)
                {
                    while (mTasks.Count == 0)
                        Monitor.Wait(mTasks);
                    task = mTasks.Dequeue();
                }
                try
                {
                    task.run();
                }
                catch (Exception e)
                {
                    Log.logErrorNoUi("Executor: task failed: " + e);
                }
            }
        }
    }
}

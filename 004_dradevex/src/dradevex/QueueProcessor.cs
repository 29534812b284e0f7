/*
 * One lock on the queue object guards the queue, the running flag and the generation counter.
 * Start raises the generation and starts workers bound to that number. Stop raises it again and
 * wakes every waiting worker, so the old workers return. Add wakes the waiting workers. Stop does
 * not wait for actions that are already running: such a worker only notices the new generation
 * when it comes back to the queue.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace dradevex
{
    /// <summary>
    /// A background work queue: Start() runs the queued actions on the given number of worker
    /// threads, Stop() ends the workers after their current action (queued actions wait for the next Start()).
    /// </summary>
    public class QueueProcessor
    {
        private int mWorkers;
        private Queue<Action> mQueue = new Queue<Action>();
        /// <summary>
        /// Each Start gets a new number. A worker keeps running only while the number it was
        /// started with is still current, so Stop and a later Start retire old workers without a
        /// join.
        /// </summary>
        private int mGeneration;
        private bool mRunning;

        public QueueProcessor(int workers)
        {
            mWorkers = workers;
        }

        public void Add(Action action)
        {
            lock (mQueue)
            {
                mQueue.Enqueue(action);
                // Wakes every waiting worker; each rechecks the queue under the lock, and only one
                // of them dequeues this action.
                Monitor.PulseAll(mQueue);
            }
        }

        public void Start()
        {
            lock (mQueue)
            {
                if (mRunning)
                {
                    return;
                }
                mRunning = true;
                // Captured by value into each worker's lambda. E.g. after Start (1), Stop (2),
                // Start (3), workers of generation 1 see 3 and exit.
                int generation = ++mGeneration;
                for (int i = 0; i < mWorkers; i++)
                {
                    new Thread(() => work(generation)) { IsBackground = true, Name = "QueueProcessor" }.Start();
                }
            }
        }

        public void Stop()
        {
            lock (mQueue)
            {
                mRunning = false;
                mGeneration++;
                Monitor.PulseAll(mQueue);
            }
        }

        private void work(int generation)
        {
            while (true)
            {
                Action action;
                lock (mQueue)
                {
                    // A loop rather than a single wait, because a worker woken by Add may find the
                    // queue already emptied by another worker.
                    while (generation == mGeneration && mQueue.Count == 0)
                    {
                        Monitor.Wait(mQueue);
                    }
                    // Checked before dequeuing, so after Stop any remaining actions stay queued
                    // for the next Start.
                    if (generation != mGeneration)
                    {
                        return;
                    }
                    action = mQueue.Dequeue();
                }
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    // Logged and swallowed so that one failing action does not end the worker
                    // thread.
                    Log.logErrorNoUi(e.ToString());
                }
            }
        }
    }
}

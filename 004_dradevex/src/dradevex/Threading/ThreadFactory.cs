/*
 * Builds IThread instances by type. The normal type wraps the routine in a ProtectedThread, and
 * the command overload goes through the same switch, passing the command's Execute method as the
 * routine.
 */
using System;
using System.Threading;

namespace dradevex.Threading
{
    public class ThreadFactory
    {
        public static IThread Create(ThreadType type, ThreadStart routine)
        {
            IThread thread = null;
            switch (type)
            {
                case ThreadType.eNormal:
                    thread = new ProtectedThread(routine);
                    break;
                default:
                    // Any other type throws here instead of returning null.
                    throw new InvalidOperationException("Not implemented " + type);
            }
            return thread;
        }

        public static IThread Create(ThreadType type, ICommand cmd)
        {
            return Create(type, new ThreadStart(cmd.Execute));
        }
    }
}

/*
 * Base class giving converted types Java-style object methods. Waits and notifications use the
 * Monitor of this instance, and hashCode, equals and toString fall back to object defaults.
 */
using System;
using System.Threading;

namespace java.lang
{
    public class ObjectJava
    {
		public ObjectJava()
		{
		}

        public virtual int hashCode()
        {
            return base.GetHashCode();
        }

        public virtual Class getClass()
        {
            return Class.getInstance(GetType());
        }

        protected virtual void finalize()
        {
        }


        public virtual void wait()
        {
            // The caller must hold lock(this), else Monitor throws SynchronizationLockException;
            // the same holds for notify and notifyAll.
            Monitor.Wait(this);
        }


        public virtual void wait(Int64 timeOut, int nanos)
        {
            Monitor.Wait(this, timeOut == 0 && nanos == 0 ? Timeout.Infinite : (int)timeOut);
        }


		public virtual void wait(Int64 timeOut)
		{
			Monitor.Wait(this, timeOut == 0 ? Timeout.Infinite : (int)timeOut);
		}

		public virtual bool equals(ObjectJava toCompare)
		{
			// base.Equals is Object's reference equality here, since no Equals override sits in
			// between.
			return base.Equals(toCompare);
		}

		public virtual void notify()
		{
			Monitor.Pulse(this);
		}

		public virtual void notifyAll()
		{
			Monitor.PulseAll(this);
		}


		public virtual string toString()
		{
			return base.ToString();
		}
    }
}

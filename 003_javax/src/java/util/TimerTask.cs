/*
 * Abstract task for a Java-style Timer. cancel forwards to the owning Timer when one is set and
 * reports whether it did.
 */
namespace java.util
{
    public abstract class TimerTask : java.lang.ObjectJava, java.lang.Runnable
    {
        internal System.Threading.Timer CsharpTimer;
        internal Timer JavaTimer;

        public abstract void run();

        public virtual bool cancel()
        {
            if (JavaTimer != null)
            {
                JavaTimer.cancelTimerTask(this);
                return true;
            }
            return false;
        }

        protected TimerTask()
        {
        }
    }
}

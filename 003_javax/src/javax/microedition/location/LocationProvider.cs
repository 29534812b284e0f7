/*
 * Abstract location provider whose subclasses supply position, state and listener handling. The
 * static getInstance factory and getLastKnownLocation are stubs that throw.
 */
using System;

namespace javax.microedition.location
{
    public abstract class LocationProvider : java.lang.ObjectJava
    {
        public abstract Location getLocation(int timeout);

        public static LocationProvider getInstance(Criteria criteria)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// This method is not virtual, so subclasses cannot replace its throwing body.
        /// </summary>
        public Location getLastKnownLocation()
        {
            throw new NotImplementedException();
        }

        public abstract int getState();

        public abstract void reset();

        public abstract void setLocationListener(LocationListener listener, int interval, int timeout, int maxAge);
    }
}

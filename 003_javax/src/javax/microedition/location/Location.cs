/*
 * Location record whose every accessor throws NotImplementedException, so reading any value from a
 * plain Location fails.
 */
using System;

namespace javax.microedition.location
{
    public class Location : java.lang.ObjectJava
    {
        public virtual bool isValid()
        {
            throw new NotImplementedException();
        }

        public virtual long getTimestamp()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Coordinates, speed and course are unavailable in the same way, and a subclass must
        /// override each accessor it needs.
        /// </summary>
        public virtual QualifiedCoordinates getQualifiedCoordinates()
        {
            throw new NotImplementedException();
        }

        public virtual float getSpeed()
        {
            throw new NotImplementedException();
        }

        public virtual float getCourse()
        {
            throw new NotImplementedException();
        }

        public virtual int getLocationMethod()
        {
            throw new NotImplementedException();
        }

        public virtual string getExtraInfo(string mimetype)
        {
            throw new NotImplementedException();
        }
    }
}

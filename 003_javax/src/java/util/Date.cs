/*
 * Wraps a DateTime and converts to and from Java millisecond timestamps counted from the UTC epoch
 * in JavaEpoch. Values are stored as local time, and getTime converts back to UTC before
 * subtracting.
 */
using System;

namespace java.util
{
    public class Date : java.lang.ObjectJava, java.io.Serializable, java.lang.Cloneable, java.lang.Comparable
    {
        public DateTime date;

        public Date(long time)
        {
            // For example, time 86400000 is one day after the epoch, 1970-01-02 00:00 UTC, which
            // is then shifted to local time.
            date = (JavaEpoch + TimeSpan.FromMilliseconds(time)).ToLocalTime();
        }

        public Date()
        {
            date = DateTime.Now;
        }

        /// <summary>
        /// Stored as given; its Kind decides how getTime converts it to UTC.
        /// </summary>
        public Date(DateTime dt)
        {
            date = dt;
        }

        public override int hashCode()
        {
            return ObjectEx.hashCode(date);
        }

        public virtual int compareTo(java.lang.ObjectJava o)
        {
            return date.CompareTo(((Date)o).date);
        }

        public virtual int compareTo(Date o)
        {
            return date.CompareTo(o.date);
        }

        public override bool equals(java.lang.ObjectJava o)
        {
            // The type is checked first, so a non-Date gives false instead of the cast in
            // compareTo throwing.
            return o is Date && compareTo(o) == 0;
        }

        public override string toString()
        {
            return date.ToString();
        }

        public virtual long getTime()
        {
            // Fractional milliseconds are dropped by the cast.
            return (long)(date.ToUniversalTime() - JavaEpoch).TotalMilliseconds;
        }

        public virtual void setTime(long d)
        {
            date = (JavaEpoch + TimeSpan.FromMilliseconds(d)).ToLocalTime();
        }

        /// <summary>
        /// Its Kind is Utc, so ToLocalTime and ToUniversalTime treat it as UTC.
        /// </summary>
        public static DateTime JavaEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    }
}

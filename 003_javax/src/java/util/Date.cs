using System;

namespace java.util
{
    public class Date : java.lang.ObjectJava, java.io.Serializable, java.lang.Cloneable, java.lang.Comparable
    {
        public DateTime date;

        public Date(long p0)
        {
            date = (JavaEpoch + TimeSpan.FromMilliseconds(p0)).ToLocalTime();
        }

        public Date()
        {
            date = DateTime.Now;
        }

        public Date(DateTime dt)
        {
            date = dt;
        }

        public override int hashCode()
        {
            return ObjectEx.hashCode(date);
        }

        public virtual int compareTo(java.lang.ObjectJava p0)
        {
            return date.CompareTo(((Date)p0).date);
        }

        public virtual int compareTo(Date p0)
        {
            return date.CompareTo(p0.date);
        }

        public override bool equals(java.lang.ObjectJava p0)
        {
            return p0 is Date && compareTo(p0) == 0;
        }

        public override string toString()
        {
            return date.ToString();
        }

        public virtual long getTime()
        {
            return (long)(date.ToUniversalTime() - JavaEpoch).TotalMilliseconds;
        }

        public virtual void setTime(long d)
        {
            date = (JavaEpoch + TimeSpan.FromMilliseconds(d)).ToLocalTime();
        }

        public static DateTime JavaEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    }
}

/*
 * Models a Java-style calendar as a single mutable local DateTime, with get and set by integer
 * field codes plus comparison and conversion to the layer's Date type. Every read and write goes
 * through the current field. Each set rebuilds the whole DateTime, with fallbacks when a month or
 * day change produces an invalid date. Time zones are accepted but ignored.
 */
using System;
using System.Globalization;
using java.lang;
using java.io;

namespace java.util {
    public class Calendar : ObjectJava, Serializable, Cloneable, Comparable {
        /// <summary>
        /// Starts at the local time of construction; every getter, setter and comparison works on
        /// this one value.
        /// </summary>
        private DateTime current = DateTime.Now;
        /// <summary>
        /// Field codes accepted by get and set; DATE is an alias for DAY_OF_MONTH, so both select
        /// the same case.
        /// </summary>
        public const int YEAR = 1;
        public const int MONTH = 2;
        public const int DAY_OF_MONTH = 3;
        public const int DATE = DAY_OF_MONTH;
        public const int HOUR_OF_DAY = 4;
        public const int MINUTE = 5;
        public const int SECOND = 6;
        public const int MILLISECOND = 7;

        public override int hashCode() {
            return base.hashCode();
        }

        /// <summary>
        /// Casts the argument to Calendar, so a null gives NullReferenceException and any other
        /// type gives InvalidCastException.
        /// </summary>
        public virtual int compareTo(ObjectJava o)
        {
            return current.CompareTo(((Calendar)o).current);
        }

        public virtual int compareTo(Calendar o)
        {
            return current.CompareTo(o.current);
        }

        public override bool equals(ObjectJava o)
        {
            return o is Calendar && current.Equals(((Calendar)o).current);
        }

        public override string toString()
        {
            return current.ToString();
        }

        public virtual int get(int field)
        {
            switch(field) {
                case YEAR: return current.Year; 
                // Months are zero-based as in Java: DateTime month 3, March, is returned as 2.
                case MONTH: return current.Month-1;
                case DAY_OF_MONTH: return current.Day;
                case HOUR_OF_DAY: return current.Hour;
                case MINUTE: return current.Minute;
                case SECOND: return current.Second;
                case MILLISECOND: return current.Millisecond;
                // Field codes outside YEAR through MILLISECOND throw here, whereas set ignores
                // them.
                default: throw new System.Exception("No implemented value: "+field);
            }
        }

        public static Calendar getInstance()
        {
            return new Calendar();
        }

        /// <summary>
        /// The zone argument is not used; the instance still holds local time.
        /// </summary>
        public static Calendar getInstance(System.TimeZone zone)
        {
            return new Calendar();
        }

        public virtual void set(int field, int value)
        {
            switch(field) {
                case YEAR: current = new DateTime(value, current.Month, current.Day, current.Hour, current.Minute, current.Second, current.Millisecond); break;
                // If keeping the day makes the date invalid, the day falls back to 1. From January
                // 31, set(MONTH, 1) tries February 31, fails, and lands on February 1. A month
                // outside 0 to 11 fails in the fallback too, and that exception escapes.
                case MONTH: try { current = new DateTime(current.Year, value + 1, current.Day, current.Hour, current.Minute, current.Second, current.Millisecond); } catch(System.Exception) { current = new DateTime(current.Year, value + 1, 1, current.Hour, current.Minute, current.Second, current.Millisecond); } break;
                case DAY_OF_MONTH: 
                    try { 
                        current = new DateTime(current.Year, current.Month, value, current.Hour, current.Minute, current.Second, current.Millisecond); 
                    } catch(System.Exception) { 
                        // When the day does not exist in the current month, it runs on into the
                        // next, so day 31 while in April becomes May 1.
                        current = new DateTime(current.Year, current.Month, 1, current.Hour, current.Minute, current.Second, current.Millisecond).AddDays(value - 1); 
                    } break;
                case HOUR_OF_DAY: current = new DateTime(current.Year, current.Month, current.Day, value, current.Minute, current.Second, current.Millisecond); break;
                case MINUTE: current = new DateTime(current.Year, current.Month, current.Day, current.Hour, value, current.Second, current.Millisecond); break;
                case SECOND: current = new DateTime(current.Year, current.Month, current.Day, current.Hour, current.Minute, value, current.Millisecond); break;
                case MILLISECOND: current = new DateTime(current.Year, current.Month, current.Day, current.Hour, current.Minute, current.Second, value); break;
                default: return;
            }
        }

        public virtual bool after(ObjectJava when)
        {
            Calendar c = (Calendar)when;
            return current > c.current;
        }

        public virtual bool before(ObjectJava when)
        {
            Calendar c = (Calendar)when;
            return current < c.current;
        }

        public virtual Date getTime()
        {
            return new Date(current);
        }

        public virtual void setTime(Date date)
        {
            current = date.date;
        }
        
        public virtual void setTimeInMillis(long millis)
        {
            // Adds millis milliseconds to Date.JavaEpoch; the value is converted to double before the
            // TimeSpan is built, and the result to local time.
            current = (Date.JavaEpoch+TimeSpan.FromMilliseconds((double)millis)).ToLocalTime();
        }

        public void setTimeZone(TimeZoneJava zone)
        {
        }
    }
}

/*
 * getDefault returns the machine's current System.TimeZone, and getTimeZone returns null for every
 * name.
 */
using System;

namespace java.util
{

    public class TimeZoneJava
    {

        public static System.TimeZone getDefault()
        {
            return System.TimeZone.CurrentTimeZone;
        }

        public static TimeZoneJava getTimeZone(string zoneName)
        {
            return null;
        }
    }
}

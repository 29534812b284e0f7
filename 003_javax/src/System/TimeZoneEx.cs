/*
 * Reports a time zone's current UTC offset in milliseconds, Java-style.
 */
using System;

namespace System {
	// hack for Mobile
	public static class TimeZoneEx {
		public static int getRawOffset(this TimeZone zone) {
			return (int)zone.GetUtcOffset(DateTime.Now).TotalMilliseconds;
		}
	}
}

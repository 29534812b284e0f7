/*
 * Provides Java Double helpers over System.Double. Parsing and formatting use the invariant
 * culture, so '.' is the decimal separator on any locale.
 */
using System;

namespace java.lang
{
	public class DoubleJava
	{
		public const double MaxValue = System.Double.MaxValue;
		public const double MinValue = System.Double.MinValue;
		
		/// <summary>
		/// Reinterprets the raw 64 bits without converting them; for example, 0x3FF0000000000000
		/// gives 1.0.
		/// </summary>
		public static double longBitsToDouble(long l) {
			return System.BitConverter.Int64BitsToDouble(l);
		}
		
		public static double valueOf(string str) {
			// Returns a primitive double. Invalid text throws .NET's FormatException, and null
			// yields 0.
			return System.Convert.ToDouble(str, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static double parseDouble(string str) {
			return System.Convert.ToDouble(str, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static bool isNaN(double v) {
			return System.Double.IsNaN(v);
		}		
		
		public static string toString(double val) {
			return System.Convert.ToString(val, System.Globalization.CultureInfo.InvariantCulture);
		}
		
		public static string ToString(double val) {
			return System.Convert.ToString(val, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}

using System;
using System.Globalization;

namespace java.lang
{
    public class FloatJava
    {
        public static float MinValue = float.MinValue;
        public static float MaxValue = float.MaxValue;
        public static float valueOf(String val)
        {
            return (float)Convert.ToDouble(val, CultureInfo.InvariantCulture);
        }

        public static float parseFloat(String val)
        {
            return (float)Convert.ToDouble(val, CultureInfo.InvariantCulture);
        }

        public static bool isNaN(float v)
        {
            // The float widens to double, and NaN stays NaN.
            return Double.IsNaN(v);
        }
    }
}

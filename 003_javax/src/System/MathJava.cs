/*
 * Gives Java-style lowercase math functions and the PI and E constants as static members that
 * forward to System.Math. Overloads for int, long, float and double are picked by argument type,
 * so min(3, 2.5) promotes to the double version.
 */
namespace System
{
    public static class MathJava
    {
        public const double PI = Math.PI;

        public const double E = Math.E;

        public static double atan(double val)
        {
            return System.Math.Atan(val);
        }

        public static double atan2(double y, double x)
        {
            return System.Math.Atan2(y, x);
        }

        public static double min(double v1, double v2)
        {
            return System.Math.Min(v1, v2);
        }

        public static int min(int v1, int v2)
        {
            return System.Math.Min(v1, v2);
        }

        public static double max(double v1, double v2)
        {
            return System.Math.Max(v1, v2);
        }

        public static int max(int v1, int v2)
        {
            return System.Math.Max(v1, v2);
        }

        public static double toRadians(double degrees)
        {
            // Multiplies by PI and divides by 180, so 180 gives PI and 90 gives PI/2.
            return (double) (degrees * MathJava.PI / 180.0);
        }

        public static double toDegrees(double rad)
        {
            return (double) (rad * 180.0 / MathJava.PI);
        }

        public static double cos(double v)
        {
            return System.Math.Cos(v);
        }

        public static double sin(double v)
        {
            return System.Math.Sin(v);
        }

        public static double tan(double v)
        {
            return System.Math.Tan(v);
        }

        public static double abs(double v)
        {
            return System.Math.Abs(v);
        }

        public static float abs(float v)
        {
            return System.Math.Abs(v);
        }

        public static int abs(int v)
        {
            // System.Math.Abs throws OverflowException for int.MinValue, which has no positive int
            // counterpart; the long overload does the same for long.MinValue.
            return System.Math.Abs(v);
        }

        public static long abs(long v)
        {
            return System.Math.Abs(v);
        }

        public static double sqrt(double v)
        {
            return System.Math.Sqrt(v);
        }
        
        public static double floor(double v) {
		    return System.Math.Floor(v);
	    }

        public static double ceil(double v) {
		    // Maps to Math.Ceiling, which rounds toward positive infinity, so -1.5 gives -1.
		    return System.Math.Ceiling(v);
	    }
    }
}

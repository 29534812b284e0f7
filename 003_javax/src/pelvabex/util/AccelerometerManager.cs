/*
 * Stands in for an accelerometer manager. It always reports no support and no rotation, and every
 * configure, start and stop call does nothing.
 */
namespace pelvabex.util {
	public class AccelerometerManager {
	    public static bool isListening() { return false; }
        public static int getRotation() { return 0; }
        public static void stopListening() { }
        public static bool isSupported() { return false; }
        public static void configure(int threshold, int interval) { }
        public static void startListening(AccelerometerListener accelerometerListener) { }
        public static void startListening(AccelerometerListener accelerometerListener, int threshold, int interval) { }
	}	
}

/*
 * Instances are made only through create(); registerListener and unregisterListener accept a
 * listener and return without storing it.
 */
using java.lang;
using java.io;

namespace pelvabex.util
{
    public class SensorManagerEx
    {
        private SensorManagerEx()
        {
        }

        public static SensorManagerEx create()
        {
            return new SensorManagerEx();
        }

        public void registerListener(SensorEventListenerEx listener)
        {
        }

        public void unregisterListener(SensorEventListenerEx listener)
        {
        }
    }
}

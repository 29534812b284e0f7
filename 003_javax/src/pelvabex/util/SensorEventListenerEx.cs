/*
 * Declares a callback that delivers a compass direction as a float.
 */
namespace pelvabex.util
{
    public interface SensorEventListenerEx
    {
        void onSensorChangedEx( float compassDirection );
    }
}

/*
 * Declares callbacks for three-axis acceleration changes and for shakes, the latter with a force
 * value.
 */
namespace pelvabex.util
{
    public interface AccelerometerListener
    {
        void onAccelerationChanged( float x, float y, float z );
	    void onShake( float force );
    }
}

/*
 * An animation that can be started and stopped.
 */
namespace zaltalin.map.Gui
{
    public interface IAnimation
    {
        void start();
        void stop();
    }

}

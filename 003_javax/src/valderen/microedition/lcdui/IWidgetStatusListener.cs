/*
 * Declares a callback that reports a widget count.
 */
namespace valderen.microedition.lcdui
{
    public interface IWidgetStatusListener
    {
        void onWidgetStatus( int widgetCount );
    }
}

/*
 * Declares display hooks for widget visibility, widget buttons and widget system messages.
 */
namespace valderen.microedition.lcdui
{
    public interface IDisplayEx
    {
        void showWidgets( int show );
        void showWidgetButtons( bool show );
        void notifyWidgetSystem( object sender, object message );
    }
}

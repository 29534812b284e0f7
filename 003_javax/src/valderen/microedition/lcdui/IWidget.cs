using javax.microedition.lcdui;

namespace valderen.microedition.lcdui
{
    /// <summary>
    /// Declares a widget that can be added, shown, hidden and sized, and that is linked to an id, a
    /// visible mode and a J2ME displayable.
    /// </summary>
    public interface IWidget
    {
        void addWidget();
        void showWidget();
        void hideWidget();
        string getWidgetId();
        void initSize( int w, int h );
        Displayable getJ2MeDisplayable();
        int getVisibleMode();
    }
}

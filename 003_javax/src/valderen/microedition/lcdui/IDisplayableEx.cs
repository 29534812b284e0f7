/*
 * Declares access to a displayable's widget and to its visualisation mode.
 */
namespace valderen.microedition.lcdui
{
    public interface IDisplayableEx
    {
        IWidget getWidget();
        void setVisualisationMode( VisualisationMode mode );
        VisualisationMode getVisualisationMode();
    }
}

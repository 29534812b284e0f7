/*
 * Declares per-item setters for background and text colours given as ints.
 */
namespace valderen.microedition.lcdui
{
    public interface IItemEx
    {
        void setItemBackgroundColor( int color );
        void setItemTextColor( int color );
    }
}

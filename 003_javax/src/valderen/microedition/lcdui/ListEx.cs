/*
 * Extends IDisplayableEx with ListItem appending, lookup by name and a layout-change flag; List
 * implements it.
 */
namespace valderen.microedition.lcdui
{
    public interface ListEx
      : IDisplayableEx
    {
        int append(ListItem item);
        int getItemIdByItemName(string name);
        bool isLayoutChanged();
    }
}

/*
 * Holds visibility mode codes: none, half and full as 0 to 2, and 10 for the initial mode.
 */
namespace valderen.microedition.lcdui
{
    public class IWidgetImpl
    {
        public const int VISIBLE_MODE_NON = 0;
        public const int VISIBLE_MODE_HALF = 1;
        public const int VISIBLE_MODE_FULL = 2;
        public const int VISIBLE_MODE_INIT = 10;

        public IWidgetImpl()
        {
        }
    }
}

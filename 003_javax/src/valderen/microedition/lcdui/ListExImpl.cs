/*
 * Flag constants, each a distinct bit, that combine with bitwise OR; for example WITH_MENU|EXPAND
 * gives 0x42.
 */
using java.lang;

namespace valderen.microedition.lcdui
{
public class ListExImpl
{
    // Constants -----------------------------------------------------

        public const int ALLOW_CHANGE_VIEW=0x80; 
        public const int WITH_MENU=0x40; 
        public const int HIDEABLE=0x20; 
        public const int WIDGET=0x10;
        public const int EXPAND=0x02;
}
}

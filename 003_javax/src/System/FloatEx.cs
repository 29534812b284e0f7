using cnmr.lcdui;
using java.io;
using java.lang;
using java.util;

using javax.microedition.lcdui;
using javax.microedition.lcdui.game;

namespace System
{
    public static class FloatEx
    {
        public static float floatValue(this float fl)
        {
            return fl;
        }
    }
}

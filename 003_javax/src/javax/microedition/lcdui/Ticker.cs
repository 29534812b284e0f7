/*
 * Holds a ticker's text. Displayable.setTicker reads it once when shown, so a later setString does
 * not change a ticker already on screen.
 */
using System;

namespace javax.microedition.lcdui
{
    public class Ticker : java.lang.ObjectJava
    {
        private String tickerText;

        public Ticker(String p0)
        {
            tickerText = p0;
        }

        public virtual void setString(String p0)
        {
            tickerText = p0;
        }

        public virtual String getString()
        {
            return tickerText;
        }
    }
}

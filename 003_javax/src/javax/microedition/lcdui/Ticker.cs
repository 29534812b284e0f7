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

        public Ticker(String text)
        {
            tickerText = text;
        }

        public virtual void setString(String text)
        {
            tickerText = text;
        }

        public virtual String getString()
        {
            return tickerText;
        }
    }
}

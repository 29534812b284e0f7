/*
 * Exception type whose only own member is a static helper that shows a fixed HTML message.
 */
using System;

namespace TileViewTest
{
    public class SwissMapNotAllowedException : Exception
    {
        public static void ShowInfoMessage()
        {
            // The message says Swiss Map CD/DVD products can no longer be used, names the last
            // desktop version that supported them, and gives a support mail link.
            javax.microedition.lcdui.impl.AmMessageBox.Show("<html>Leider können die Swiss Map CD/DVD Produkte "+
                "aus linzenztechnischen Gründen nicht mehr mit apemap verwendet werden, da " +
                "die entsprechende Vereinbarung aufgekündigt wurde.<br/>" +
                "In den nächsten Wochen wird es eigene apemap Produkte, die auf dem amtlichen Kartenmaterial der Schweiz (1:25.000, 1:200.000) basieren, geben." +
                "<br><p/>Die letze Version des apemap Desktop mit Swiss Map CD/DVD Unterstützung ist die Version 1.565." +
                "<br>Bei Fragen, wende dich bitte an <a href=\"mailto:support@outdoormaps.example\">support@outdoormaps.example</html>");            
        }
    }
}

using System.Windows.Forms;

namespace dradevex.gui
{
    /// <summary>
    /// Überschreibt die Hintergrundfarbe der Seite
    /// </summary>
    public class AmTabPage : TabPage
    {
        /// <summary>
        /// Der Konstruktor
        /// </summary>
        public AmTabPage()
        {
        }

        /// <summary>
        /// Hintergundfarbe
        /// </summary>
        override public System.Drawing.Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = AmFormBase.ApemapBackColorLight; }
        }
    }
}

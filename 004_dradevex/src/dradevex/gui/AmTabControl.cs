using System.Windows.Forms;

namespace dradevex.gui
{
    /// <summary>
    /// Tab control of the program's windows; its pages are AmTabPages.
    /// </summary>
    public class AmTabControl : TabControl
    {
    }
}

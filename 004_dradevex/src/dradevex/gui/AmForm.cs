

namespace dradevex.gui
{
    /// <summary>
    /// The program's window base: AmFormBase with the program-wide settings of the free-version
    /// banner and the help page.
    /// </summary>
    public class AmForm : AmFormBase
    {
        /// <summary>
        /// Whether forms show the "not registered" banner.
        /// </summary>
        public static bool InsertNotRegisteredSplash = true;

        /// <summary>
        /// The page that showDefaultHelp() opens.
        /// </summary>
        public static string DefaultHelpUrl;

        /// <summary>
        /// Opens DefaultHelpUrl in the browser.
        /// </summary>
        public static void showDefaultHelp()
        {
            ProcessHelper.open(DefaultHelpUrl);
        }
    }
}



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

        private readonly bool mWithoutRegisterInfo;

        /// <summary>
        /// The form shows the free-version banner (RegisterInfo) on top while
        /// InsertNotRegisteredSplash is true.
        /// </summary>
        public AmForm() : this(false)
        {
        }

        /// <summary>
        /// withoutRegisterInfo: a tool window (licence entry, licence-server admin) that never shows
        /// the banner.
        /// </summary>
        public AmForm(bool withoutRegisterInfo)
        {
            mWithoutRegisterInfo = withoutRegisterInfo;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (mWithoutRegisterInfo || !InsertNotRegisteredSplash)
                return;
            // The banner goes above the content: the form grows by its height and moves its
            // controls down (those anchored to the bottom have moved with the growing form).
            var info = new RegisterInfo();
            int h = info.Height;
            var loose = new System.Collections.Generic.List<System.Windows.Forms.Control>();
            foreach (System.Windows.Forms.Control c in Controls)
                if (c.Dock == System.Windows.Forms.DockStyle.None) loose.Add(c);
            ClientSize = new System.Drawing.Size(ClientSize.Width, ClientSize.Height + h);
            foreach (var c in loose)
            {
                bool top = (c.Anchor & System.Windows.Forms.AnchorStyles.Top) != 0, bottom = (c.Anchor & System.Windows.Forms.AnchorStyles.Bottom) != 0;
                if (top && bottom) c.SetBounds(c.Left, c.Top + h, c.Width, c.Height - h);
                else if (!bottom) c.Top += h;
            }
            info.Dock = System.Windows.Forms.DockStyle.Top;
            Controls.Add(info);
        }

        /// <summary>
        /// Runs the action; an exception is shown as an error titled by title instead of thrown.
        /// </summary>
        public void executeGuarded(string title, System.Action action)
        {
            try
            {
                action();
            }
            catch (System.Exception ex)
            {
                Log.ShowMessage(ex.Message, title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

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

/*
 * A user control that pairs a content panel with a command bar beneath a separator line; screens
 * add their controls to Container.
 */
namespace javax.microedition.lcdui.impl
{
    using System;
    using System.Windows.Forms;

    public partial class J2meFrame : UserControl
    {
        public J2meFrame()
        {
            InitializeComponent();
        }

        public Func<Keys, bool> CmdKeyPressed { get; set; }

        public new Panel Container
        {
            get { return panel; }
        }

        public CommandBar CommandBar
        {
            get { return commandBar; }
        }

        /// <summary>
        /// Hiding the bar lets the panel fill the whole frame. Showing it undocks the panel, so it
        /// keeps its anchored bounds above the separator and the bar.
        /// </summary>
        public void enabledCommandBar(bool f)
        {
            if (!f)
            {
                panel.Dock = DockStyle.Fill;
            }
            else
            {
                panel.Dock = DockStyle.None;
            }
            SeparatorLine.Visible = f;
            this.CommandBar.Visible = f;
            this.CommandBar.Enabled = f;
        }
    }
}

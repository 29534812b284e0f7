using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace dradevex
{
    /// <summary>
    /// A named action of a control (context menu item and shortcut key); it is enabled while its test says so.
    /// </summary>
    public class ControlCommand
    {
        public string Text { get; private set; }
        public Image Image { get; private set; }
        public Keys Shortcut { get; private set; }
        private Action<ControlCommand> mRun;
        private Func<ControlCommand, bool> mEnabled;

        public ControlCommand(string text, Image image, Action<ControlCommand> run, Func<ControlCommand, bool> enabled, Keys shortcut)
        {
            Text = text;
            Image = image;
            mRun = run;
            mEnabled = enabled;
            Shortcut = shortcut;
        }

        public bool isEnabled()
        {
            return mEnabled == null || mEnabled(this);
        }

        public void execute()
        {
            if (isEnabled())
            {
                mRun(this);
            }
        }

        /// <summary>
        /// Puts the host's commands into the menu; each item is enabled or not as the menu opens.
        /// </summary>
        public static void FillContextMenuStrip(IControlCommandHost host, ContextMenuStrip menu)
        {
            var commands = new List<ControlCommand>();
            host.GetControlCommands(commands);
            menu.Items.Clear();
            foreach (ControlCommand cmd in commands)
            {
                var item = new ToolStripMenuItem(cmd.Text, cmd.Image, (s, e) => cmd.execute()) { Tag = cmd };
                if (cmd.Shortcut != Keys.None)
                {
                    item.ShortcutKeys = cmd.Shortcut;
                }
                menu.Items.Add(item);
            }
            menu.Opening += (s, e) =>
            {
                foreach (ToolStripItem item in menu.Items)
                {
                    item.Enabled = ((ControlCommand)item.Tag).isEnabled();
                }
            };
        }
    }
}

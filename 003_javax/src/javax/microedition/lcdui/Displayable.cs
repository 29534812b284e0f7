/*
 * Base for every screen, keeping its title, commands, command listener and ticker, while each
 * subclass supplies the WinForms control that represents it. Tickers are shown through the shared
 * ActivityIndicatorView rather than drawn on the screen. Subclasses stack child controls with
 * appendControl, which also resizes the hosting J2meFrame.
 */
namespace javax.microedition.lcdui
{
    using System;
    using System.Windows.Forms;

    using javax.microedition.lcdui.impl;

    public abstract class Displayable : java.lang.ObjectJava
    {
        protected CommandListener mCommandListener;

        private Ticker currentTicker;

        public abstract Control Control { get; }
        public String Title { get; set; }
        /// <summary>
        /// Optional callback that subclasses raise when their content changes; it may be null.
        /// </summary>
        public Action Changed { get; set; }
        protected System.Collections.Generic.List<Command> Commands = new System.Collections.Generic.List<Command>();

        public virtual void addCommand(Command command)
        {
            this.Commands.Add(command);
        }

        public virtual void removeCommand(Command command)
        {
            this.Commands.Remove(command);
        }

        public virtual void setCommandListener(CommandListener listener)
        {
            this.mCommandListener = listener;
        }

        public virtual void setTitle(String title)
        {
            this.Title = title;
        }

        public virtual bool isShown()
        {
            throw new NotImplementedException();
        }

        public virtual String getTitle()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// For a J2meFrame, the indicator is attached to its content panel rather than to the whole
        /// frame with its command bar.
        /// </summary>
        public virtual void setTicker(Ticker ticker)
        {
            this.currentTicker = ticker;
            if (ticker != null)
            {
                var f = this.Control;
                if (f is J2meFrame)
                {
                    f = ((J2meFrame)f).Container;
                }
                ActivityIndicatorView.me().Show(f, ticker.getString());
            }
            else
            {
                ActivityIndicatorView.me().Hide();
            }
        }

        public virtual Ticker getTicker()
        {
            return this.currentTicker;
        }

        public virtual int getWidth()
        {
            throw new NotImplementedException();
        }

        public virtual int getHeight()
        {
            throw new NotImplementedException();
        }

        public virtual void sizeChanged(int w, int h)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns false by default; Alert overrides it to show a dialog itself and return true.
        /// </summary>
        public virtual bool displayItSelf()
        {
            return false;
        }

        /// <summary>
        /// Places ctrl 3 pixels below the last child of the frame's panel, or at y=2 for the first
        /// child, with 2-pixel side margins across the full width. For example, a last child at y=2
        /// and 20 pixels high puts the next one at y=25. The frame then grows to fit that control,
        /// the command bar and 20 pixels of slack, and the method returns the new child's index.
        /// </summary>
        protected static int appendControl(J2meFrame parentFrame, Control ctrl)
        {
            var con = parentFrame.Container;
            int top = 2;

            if (con.Controls.Count > 0)
            {
                var c = con.Controls[con.Controls.Count - 1];
                top = c.Location.Y + c.Height + 3;
            }

            con.Controls.Add(ctrl);
            ctrl.Location = new System.Drawing.Point(2, top);
            ctrl.Width = con.ClientSize.Width - 2 * ctrl.Location.X;
            Console.WriteLine("ctrl.Width: " + ctrl.Width + " Type: " + ctrl.GetType().Name + " ctrl.Location.X: " + ctrl.Location.X);

            // Anchoring to the right keeps the control stretched when the panel is resized later.
            ctrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            parentFrame.ClientSize = new System.Drawing.Size(con.ClientSize.Width, top + ctrl.Height + parentFrame.CommandBar.Height + 20);

            return con.Controls.Count - 1;
        }
    }
}

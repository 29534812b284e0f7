/*
 * Shows an alert through AmMessageBox rather than as a screen control, which is why Control is
 * null. Its commands become buttons, and the button picked is passed back to the command listener.
 */
namespace javax.microedition.lcdui
{
    using java.lang;

    using javax.microedition.lcdui.impl;
    using System.Linq;
    using System;

    public class Alert : Screen
    {
        public const int FOREVER = 0;
        public string MessageText { get; set; }

        /// <summary>
        /// Each Command becomes a button tagged with it. With no commands, a single untagged Ok
        /// button is used, so choosing it reaches no listener. The first button is passed
        /// separately, alongside the full set.
        /// </summary>
        public override bool displayItSelf()
        {
            var btns = Commands.Select(c => new AmMessageBox.CustomButton(c.Label) { Tag = c }).ToArray();
            if (btns.Length == 0)
                btns = new AmMessageBox.CustomButton[] { new AmMessageBox.CustomButton("Ok") };

            var res = AmMessageBox.Show(MessageText, Title, btns[0], btns);
            if (mCommandListener != null && res.Tag != null)
                mCommandListener.commandAction((Command)res.Tag, this);

            return true;
        }

        private AlertType AlertType;

        public Alert(String title, String message, Image image, AlertType alertType)
        {
            this.MessageText = message;
            this.Title = title;
            this.AlertType = alertType;
        }

        /// <summary>
        /// The title defaults to Information, with no image or alert type.
        /// </summary>
        public Alert(String message) : this("Information", message, null, null) { }

        public virtual AlertType getType()
        {
            return null;
        }

        /// <summary>
        /// Timeouts are not stored, and getTimeout always returns 0.
        /// </summary>
        public virtual void setTimeout(int time)
        {

        }

        public virtual int getTimeout()
        {
            return 0;
        }

        public virtual int getDefaultTimeout()
        {
            return 0;
        }

        public virtual void setType(AlertType type)
        {
            this.AlertType = type;
        }

        public virtual void setImage(Image image)
        {

        }

        public virtual Image getImage()
        {
            return null;
        }

        public virtual void setString(String text)
        {
            this.MessageText = text;
        }

        public virtual String getString()
        {
            return this.MessageText;
        }


        public override System.Windows.Forms.Control Control
        {
            get { return null; }
        }
    }
}

/*
 * Button-style item that registers SELECT_COMMAND and itself as the item's command listener. Its
 * commandAction is empty, so subclasses override it to react.
 */
namespace valderen.microedition.lcdui
{
    public class ButtonItem : javax.microedition.lcdui.StringItem, javax.microedition.lcdui.ItemCommandListener
    {
        public ButtonItem(string buttonText)
            : this("", buttonText)
        {
        }

        public ButtonItem(string labelBeforeButton, string buttonText)
            : base(labelBeforeButton, buttonText, BUTTON)
        {
            addCommand(javax.microedition.lcdui.List.SELECT_COMMAND);
            setItemCommandListener(this);
        }

        /// <summary>
        /// Goes through setText, which updates both the stored text and the button caption.
        /// </summary>
        public virtual void setButtonText(string txt)
        {
            setText(txt);
        }

        public virtual void commandAction(javax.microedition.lcdui.Command c, javax.microedition.lcdui.Item item)
        {
        }
    }
}

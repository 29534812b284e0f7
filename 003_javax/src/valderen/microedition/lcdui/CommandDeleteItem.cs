/*
 * Item-type command with priority 0 built from only a label, so LongLabel stays null.
 */
namespace valderen.microedition.lcdui
{
    public class CommandDeleteItem : javax.microedition.lcdui.Command
    {
        public CommandDeleteItem(string label)
            : base(label, javax.microedition.lcdui.Command.ITEM, 0)
        {
        }
    }
}

/*
 * Base for buttons whose subclasses supply onClick. onClick runs only when a command action
 * arrives with the list select command.
 */
namespace valderen.microedition.lcdui
{
	using javax.microedition.lcdui;

	public abstract class SimpleButton : ButtonItem
	{
		public SimpleButton (string buttonText) : base (buttonText)
		{
		}

		public SimpleButton (string label, string buttonText) : base (label, buttonText)
		{
		}

		/// <summary>
		/// Muss überschrieben werden
		/// </summary>
		public abstract void onClick();

		public override void commandAction (Command c, Item item)
		{
			// Compared by reference to List.SELECT_COMMAND. Any other command is ignored.
			if (c == List.SELECT_COMMAND) {
				onClick ();
			}
		}
	}
}

/*
 * Undoable command: execute runs it, and getInverseCommand returns its undo.
 */
namespace dradevex.gui
{
	public interface IGuiCommand
	{
		void execute();
		IGuiCommand getInverseCommand();
		string getDescription();
	}
}

/*
 * Contract for an undoable action: run it, describe it, and supply its inverse.
 */
namespace dradevex.gui
{
	public interface IGuiCommand
	{
		void       execute();
		string getDescription();
		
		IGuiCommand  getInverseCommand();
	
	}
}

/*
 * Base command that returns mInverseCommand as its inverse; unless a subclass sets it, the command
 * cannot be undone.
 */
namespace dradevex.gui
{
	public abstract class CGuiCommand: IGuiCommand
	{
		protected IGuiCommand  mInverseCommand = null;
		
		protected CGuiCommand()
		{
		}
		
		
		public abstract void                     execute();
		public abstract string               getDescription();
		public           IGuiCommand   getInverseCommand()      {   return mInverseCommand;             }
	}
}

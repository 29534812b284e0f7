/*
 * Standard edit operations that a view can implement for shared commands.
 */
namespace dradevex.gui
{
	public interface IStandardOperations
	{
		void delete();
		void properties();
		void copy();
		void paste();
		void cut();
	}
}

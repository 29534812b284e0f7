/*
 * Declares an empty marker interface with no members to implement.
 */
namespace java.lang
{
	public interface Cloneable
	{
	}
}

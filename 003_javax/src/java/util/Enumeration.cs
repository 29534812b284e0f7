/*
 * Non-generic counterpart of the typed enumeration, which yields its elements as object.
 */
namespace java.util
{
	public interface Enumeration
	{
		bool hasMoreElements();
		object nextElement();
	}
}

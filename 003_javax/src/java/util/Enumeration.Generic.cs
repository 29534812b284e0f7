/*
 * Declares a typed element cursor that is checked with hasMoreElements and advanced with
 * nextElement.
 */
namespace java.util
{
	public interface Enumeration<ElementType>
	{
		bool hasMoreElements();
		ElementType nextElement();
	}
}

/*
 * Declares one parameterless flush method for implementing types to provide.
 */
namespace java.io
{
	public interface Flushable
	{
		void flush();
	}
}

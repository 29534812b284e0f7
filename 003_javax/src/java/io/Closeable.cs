/*
 * Declares one parameterless close method for implementing types to provide.
 */
namespace java.io
{
	public interface Closeable
	{
		void close();
	}
}

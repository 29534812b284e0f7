/*
 * Java argument exceptions built on RuntimeException. Because NumberFormatException derives from
 * IllegalArgumentException, handlers for IllegalArgumentException also catch it.
 */
namespace java.lang
{
	public class IllegalArgumentException : RuntimeException
	{
    	public IllegalArgumentException(string message) : base(message) {
    	}
		
    	public IllegalArgumentException() {
    	}
	}
	
	public class NumberFormatException : IllegalArgumentException
	{
		public NumberFormatException(string message) : base(message) {
		}
		
		public NumberFormatException() {
		}
	}
}

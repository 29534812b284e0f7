/*
 * RuntimeException subtype that can be built with or without a message.
 */
namespace java.lang
{
    public class IllegalStateException : RuntimeException
    {
		public IllegalStateException(string message) : base(message) 
		{
		}

		public IllegalStateException() 
		{
		}
    }
}

/*
 * IOException subtype that can be built with or without a message string.
 */
namespace java.io
{
    public class EOFException : IOException
    {
    	
		public EOFException(string message) : base(message) 
		{
		}

		public EOFException() 
		{
		}
    }
}

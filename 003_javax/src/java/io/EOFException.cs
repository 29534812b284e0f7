namespace java.io
{
    public class EOFException : IOException
    {
    	
		public EOFException(string p0) : base(p0) 
		{
		}

		public EOFException() 
		{
		}
    }
}

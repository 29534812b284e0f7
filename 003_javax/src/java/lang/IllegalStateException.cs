namespace java.lang
{
    public class IllegalStateException : RuntimeException
    {
		public IllegalStateException(string p0) : base(p0) 
		{
		}

		public IllegalStateException() 
		{
		}
    }
}

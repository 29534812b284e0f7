namespace java.lang
{
	public class IllegalArgumentException : RuntimeException
	{
    	public IllegalArgumentException(string p0) : base(p0) {
    	}
		
    	public IllegalArgumentException() {
    	}
	}
	
	public class NumberFormatException : IllegalArgumentException
	{
		public NumberFormatException(string p0) : base(p0) {
		}
		
		public NumberFormatException() {
		}
	}
}

namespace java.io
{
	public class FilterOutputStream : OutputStream
	{
		public FilterOutputStream (OutputStream p0) : base(p0) {}
	}
}

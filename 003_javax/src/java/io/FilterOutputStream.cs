/*
 * Passes the stream up to OutputStream and adds no behaviour of its own.
 */
namespace java.io
{
	public class FilterOutputStream : OutputStream
	{
		public FilterOutputStream (OutputStream stream) : base(stream) {}
	}
}

/*
 * Supplies the private file mode constant that converted Android code refers to.
 */
namespace android.content
{
	public class Context
	{
		public const int MODE_PRIVATE = 0;
	}
}

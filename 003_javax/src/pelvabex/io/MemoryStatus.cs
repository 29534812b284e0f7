/*
 * Reports the same fixed byte count for available and total memory, whatever path is given.
 */
namespace pelvabex.io
{
	public class MemoryStatus
	{
		public static long getAvailableMemorySize (string path)
		{
			return 8000000000L;
		}
		
		public static long getTotalMemorySize (string path)
		{
			return MemoryStatus.getAvailableMemorySize (path);
		}
		
	}
}

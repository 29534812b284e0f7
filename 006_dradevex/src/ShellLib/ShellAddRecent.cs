/*
 * Wraps the shell's recent-documents call: AddToList registers a path as a wide-character string,
 * and ClearList passes a null pointer with the PIDL flag, which empties the list.
 */
using System;

namespace ShellLib
{
	public class ShellAddRecent
	{
		public enum ShellAddRecentDocs : int
		{
			SHARD_PIDL = 0x00000001,
			SHARD_PATHA = 0x00000002,
			SHARD_PATHW = 0x00000003
		}
		public static void AddToList(string path)
		{
			ShellApi.SHAddToRecentDocs((uint)ShellAddRecentDocs.SHARD_PATHW, path);
		}
		public static void ClearList()
		{
			ShellApi.SHAddToRecentDocs((uint)ShellAddRecentDocs.SHARD_PIDL, IntPtr.Zero);
		}
	}
}

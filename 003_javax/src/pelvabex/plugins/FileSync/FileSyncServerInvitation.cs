/*
 * The UDP invitation a file-sync server sends to phones: its IPv4 addresses (joined by '@') and its port,
 * as the UTF-8 text "<ips>;<port>".
 */
using System.Text;

namespace pelvabex.plugins.FileSync
{
	public class FileSyncServerInvitation
	{
		public string mServerIp;
		public int mServerPort;

		public byte[] toBytes()
		{
			return Encoding.UTF8.GetBytes(mServerIp + ";" + mServerPort);
		}

		public static FileSyncServerInvitation fromBytes(byte[] data)
		{
			string[] parts = Encoding.UTF8.GetString(data).Split(';');
			return new FileSyncServerInvitation { mServerIp = parts[0], mServerPort = int.Parse(parts[1]) };
		}

		public override string ToString()
		{
			return mServerIp + ":" + mServerPort;
		}
	}
}

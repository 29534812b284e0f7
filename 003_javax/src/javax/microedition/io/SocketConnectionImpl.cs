namespace javax.microedition.io
{
	public class SocketConnectionImpl
	{
	   //<p>Options with constant definitions.
		public const  byte DELAY = 0;
		public const  byte LINGER = 1;
		public const  byte KEEPALIVE = 2;
		
		//<p>Options with only interface definition.
		public const  byte RCVBUF = 3;
		public const  byte SNDBUF = 4;
	}
}

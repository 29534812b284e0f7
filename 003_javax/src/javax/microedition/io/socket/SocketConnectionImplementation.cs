/*
 * Adapts a TcpClient to the SocketConnection interface. Option codes are mapped onto Socket
 * properties, and the input and output streams both wrap the same NetworkStream from
 * client.GetStream(). A timeout set through the KEEPALIVE option is stored in readTimeout and
 * applied to the client at once. It is applied again to each input stream opened later.
 */
using System;
using System.Net.Sockets;
using java.io;

namespace javax.microedition.io.socket
{
	public class SocketConnectionImplementation : SocketConnection
	{
        /// <summary>
        /// Option codes the switches below match; any other code gives IllegalArgumentException.
        /// </summary>
        private const byte DELAY = 0;
        private const byte LINGER = 1;
        private const byte KEEPALIVE = 2;
        private const byte RCVBUF = 3;
        private const byte SNDBUF = 4;

        TcpClient client;
		Socket socket;
		string ip;
		int port;
        int readTimeout;

        public SocketConnectionImplementation(string ip, int port) {
            // Connects at once; an unreachable host throws SocketException from here.
            client = new TcpClient(ip, port);
            this.socket = client.Client;
            this.ip = ip;
            this.port = port;
        }

        internal SocketConnectionImplementation(TcpClient client)
        {
            this.client = client;
            socket = this.client.Client;
            ip = ((System.Net.IPEndPoint)socket.RemoteEndPoint).Address.ToString();
            port = ((System.Net.IPEndPoint)socket.RemoteEndPoint).Port;
        }

		public string getAddress()
		{
			// Throws InvalidOperationException once the socket is closed or disconnected, rather
			// than returning the stored value.
			if (socket == null || !socket.Connected)
			{
				throw new System.InvalidOperationException();
			}
			else return ip;
		}

		public int getPort()
		{
			if (socket == null || !socket.Connected)
			{
				throw new System.InvalidOperationException();
			}
			else return port;
		}

		public string getLocalAddress()
		{
			return ((System.Net.IPEndPoint)socket.LocalEndPoint).Address.ToString();
		}

		public int getLocalPort()
		{
			return ((System.Net.IPEndPoint)socket.LocalEndPoint).Port;
		}

		public int getSocketOption(byte option)
		{
            switch (option)
            {
                case DELAY:
                    return socket.NoDelay ? 1 : 0;
                case LINGER:
                    // Linger time is in seconds; a disabled linger reports 0.
                    if (socket.LingerState.Enabled) return socket.LingerState.LingerTime;
                    else return 0;
                case KEEPALIVE:
                    if (readTimeout == 0) return 1;
                    else return readTimeout;
                case RCVBUF:
                    return socket.ReceiveBufferSize;
                case SNDBUF:
                    return socket.SendBufferSize;
            }
            throw new java.lang.IllegalArgumentException();
		}
        

		public void setSocketOption(byte option, int value)
		{
            switch (option)
            {
                case DELAY:
                    socket.NoDelay = value > 0;
                    break;
                case LINGER:
                    // A positive value turns lingering on for that many seconds, e.g. 5 waits up
                    // to 5 s on close; 0 turns it off.
                    socket.LingerState = new LingerOption(value > 0, value);
                    break;
                case KEEPALIVE:
                    // Zero or negative values are stored but leave the client's current receive
                    // timeout unchanged.
                    if (value > 0) client.ReceiveTimeout = value;
                    readTimeout = value;
                    break;
                case RCVBUF:
                    socket.ReceiveBufferSize = value;
                    break;
                case SNDBUF:
                    socket.SendBufferSize = value;
                    break;
                default:
                    throw new java.lang.IllegalArgumentException();
            }
		}
		
		public InputStream openInputStream()
		{
            var stream = client.GetStream();
            // Only positive timeouts are applied, in milliseconds, so a read then waits at most
            // that long.
            if (readTimeout > 0) stream.ReadTimeout = readTimeout;
			return new InputStream(stream);
        }

        public DataInputStream openDataInputStream()
        {
            return new DataInputStream(openInputStream());
        }

        public void close()
		{
            socket.Close();
        }

        public OutputStream openOutputStream()
        {
			// Shares the NetworkStream that openInputStream uses. GetStream throws
			// InvalidOperationException if the client is not connected.
			return new OutputStream(client.GetStream());
        }

        public DataOutputStream openDataOutputStream()
        {
            return new DataOutputStream(openOutputStream());
        }
    }
}

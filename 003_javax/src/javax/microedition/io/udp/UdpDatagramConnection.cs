/*
 * Sends and receives UDP datagrams through a UdpClient bound to one local port. The same port
 * number serves for listening and as the destination port for sends. The remote address given at
 * construction is the only send target. Datagram objects are filled by the factory methods and by
 * receive, which also records the sender.
 */
using System.Net.Sockets;
using System.Net;
using System.impl;
using java.io;

namespace javax.microedition.io.udp
{
	/// <summary>
	///     Used for sending datagrams.
	/// </summary>
    internal class UdpDatagramConnection : DatagramConnection
    {
        private UdpClient mUdpClient;
        private int mPort;
		private string mAddress;
        
		public UdpDatagramConnection(int port, string addr)
		{
			this.mPort = port;
			this.mAddress = addr;
			// Binds the local port at construction, so a port already in use throws here.
			this.mUdpClient = new UdpClient(port);
		}

        public int getMaximumLength()
        {
            return 8096;
        }

        public int getNominalLength()
        {
            return getMaximumLength();
        }

        public Datagram newDatagram(byte[] buf, int size)
        {
            return newDatagram(buf, size, null);
        }

        public Datagram newDatagram(byte[] buf, int size, string addr)
        {
            Datagram dgram = new Datagram();
            dgram.setData(buf, 0, size);
            // addr may be null; send ignores the datagram's address and always uses mAddress.
            dgram.setAddress(addr);
            return dgram;
        }

        public Datagram newDatagram(int size)
        {
            return newDatagram(size, null);
        }

        public Datagram newDatagram(int size, string addr)
        {
            Datagram dgram = new Datagram();
            dgram.setLength(size);
            dgram.setAddress(addr);
            return dgram;
        }

        public void receive(Datagram dgram)
        {
			IPEndPoint RemoteIpEndPoint = new IPEndPoint(IPAddress.Any, this.mPort);
            // Blocks until a datagram arrives. RemoteIpEndPoint is then overwritten with the
            // sender's endpoint, which is stored on the datagram as address, colon, port.
            byte[] buf=mUdpClient.Receive(ref RemoteIpEndPoint);
            dgram.setData(buf, 0, buf.Length);
			dgram.setAddress(RemoteIpEndPoint.Address.ToString() + ":" + RemoteIpEndPoint.Port.ToString());
        }

        public void send(Datagram dgram)
        {
			if (this.mAddress==null)
				throw new System.Exception("You need to open a datagram:// connection with an IP address for sending datagrams!");
            // Parses mAddress as a literal IP address, so a host name fails in IPAddress.Parse.
            mUdpClient.Send(dgram.getData(), dgram.getLength(), new IPEndPoint(IPAddress.Parse(this.mAddress), this.mPort));
        }

        public void close()
        {
            mUdpClient.Close();
            // Clearing the field makes any later send or receive throw NullReferenceException.
            mUdpClient = null;
        }
    }
}

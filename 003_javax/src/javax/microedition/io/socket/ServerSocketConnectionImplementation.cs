/*
 * Listens for incoming TCP connections on a chosen port and hands each accepted client to
 * SocketConnectionImplementation. The listening address comes from GetCurrentIPAddress. That
 * method scores network interfaces, logs what it found and caches its pick, falling back to DNS
 * lookups and finally to loopback. The constructor throws IOException when the listener cannot be
 * started.
 */
using System;
using System.impl;
using System.Net;
using System.Net.Sockets;
using System.Text;
using valderen;
using System.Net.NetworkInformation;

namespace javax.microedition.io.socket
{
    public class ServerSocketConnectionImplementation: ServerSocketConnection, StreamConnectionNotifier
    {
        private TcpListener listener;
        private IPAddress currentIpAddress;

        public ServerSocketConnectionImplementation(int port)
        {
            try
            {
                IPAddress ipaddr = GetCurrentIPAddress(); // NetworkChange.NetworkAddressChanged => normally used, but doesn't work with vmware
                listener = new TcpListener(ipaddr, port);
                listener.Start();
            }
            catch (Exception e)
            {
                // Any failure to pick an address or start listening is passed on as an IOException,
                // as Connector.open gives it.
                throw new java.io.IOException(e.Message);
            }
        }

        public string getLocalAddress()
        {
            IPAddress ip = GetCurrentIPAddress();
            if (ip != null)
                return ip.ToString();

            return ((IPEndPoint)listener.Server.LocalEndPoint).Address.ToString();
        }

        /// <summary>
        /// Between Vista e.g. VMWare disables the native wifi system. It is possible to use the IP address
        /// of the first network interface, but an option for the user should be implemented (e.g. by properties file).
        /// </summary>
        IPAddress GetCurrentIPAddress()
        {
            // Only an address chosen by the interface scoring is cached; fallback results are
            // recomputed, and logged, on every call.
            if (currentIpAddress != null)
                return currentIpAddress;
            // The optional appSettings key J2meServerSocketAddress names the address to listen on.
            string configured = System.Configuration.ConfigurationManager.AppSettings["J2meServerSocketAddress"];
            if (configured != null)
                return currentIpAddress = IPAddress.Parse(configured);
            IPAddress[] ipaddr = null;
            StringBuilder sb = new StringBuilder();
            IPAddress recommendedAddress = null; // VMWare chooses the first network card at Vista      
            int recommendedValue = 0; // bit'1'=ethernet,  bit'2'=works without bridging,

            try
            {
                sb.Append("NetworkAvailable: "+NetworkInterface.GetIsNetworkAvailable());

                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    try
                    {
                        // Each interface scores one point if its type name contains "ethernet" and
                        // one point if its description contains "bridge", so scores run from 0 to
                        // 2.
                        int value = 0;
                        if (nic.NetworkInterfaceType.ToString().ToLower().IndexOf("ethernet") >= 0)
                            value++;

                        if (nic.Description.ToLower().IndexOf("bridge") >= 0)
                            value++;

                        sb.AppendLine("nic: " + nic.Id + " / " + nic.Description + " / " + nic.NetworkInterfaceType + " / Value: " + value);
                        IPInterfaceProperties ip = nic.GetIPProperties();
                        foreach (IPAddressInformation addrInfo in ip.UnicastAddresses)
                        {
                            sb.Append("   " + addrInfo.Address + " / " + addrInfo.Address.AddressFamily);

                            // Only IPv4, non-loopback unicast addresses compete, and a score must
                            // beat the best so far. A score of 0 therefore never wins, and ties
                            // keep the earlier address. Example: an ethernet card scoring 1 is
                            // taken, a bridged ethernet card scoring 2 replaces it, and a later
                            // card also scoring 2 is only a candidate.
                            if (!IPAddress.IsLoopback(addrInfo.Address) && addrInfo.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                if (value > recommendedValue) // best result = always use first network card with bridging, else just use the best
                                {
                                    recommendedAddress = addrInfo.Address;
                                    recommendedValue = value;
                                    sb.Append(" taken!");
                                }
                                else
                                    sb.Append(" candidate");
                            }
                            sb.AppendLine();
                        }
                    }
                    catch (Exception x)
                    {
                        // An error on one interface is logged, and the loop moves on to the next
                        // interface.
                        sb.Append("Error: " + x);
                    }
                }
            }
            catch (Exception e)
            {
                sb.Append("Error2: " + e);
            }

            J2MeLog.logInfo(sb.ToString());


            if (recommendedAddress != null)
            {
                currentIpAddress = recommendedAddress;
                return recommendedAddress;
            }

            #region Fall Back

            // Fallback: resolve the host name, then the name with ".local" if the first lookup
            // threw, and return loopback when both fail.
            try
            {
                ipaddr = Dns.GetHostAddresses(Dns.GetHostName());
            }
            catch (SocketException)
            {
            }

            if (ipaddr == null)
            {
                try
                {
                    ipaddr = Dns.GetHostAddresses(Dns.GetHostName()+".local");
                }
                catch (SocketException)
                {
                    return IPAddress.Loopback;
                }
            }

            // Takes the first IPv4, non-loopback address from DNS, else loopback.
            foreach (IPAddress ip in ipaddr)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(ip))
                {
                    return ip;
                }
            }
            #endregion
            return IPAddress.Loopback;
        }

        public int getLocalPort()
        {
            // Reads the port the socket is bound to, which differs from the requested one when
            // port 0 let the system choose.
            return ((IPEndPoint)listener.Server.LocalEndPoint).Port;
        }

        public StreamConnection acceptAndOpen()
        {
            // Blocks until a client connects.
            return new SocketConnectionImplementation(listener.AcceptTcpClient());
        }

        public void close()
        {
            listener.Stop();
        }
    }
}

/*
 * Periodically announces a file-sync server over UDP so clients can find it. start launches a
 * background thread that sends one invitation right away and then again after each interval, until
 * stop signals the shared event. Each invitation holds the server port and the local IPv4
 * addresses, and goes to a configured address or broadcast on port 5000.
 */
using System;
using System.Text;
using System.Net.Sockets;
using pelvabex.util;
using pelvabex.plugins.FileSync;
using System.Net;
using System.Threading;
using dradevex.Threading;

namespace valderen.filesync
{
  public class FileSyncInviterUdp
  {
    public const int InvitationUdpPort = 5000;

    public int FileServerPort { get; private set; }
    public TimeSpan InvitationIntervall { get; private set; }

    public FileSyncInviterUdp(int fileSyncServerPort, TimeSpan invitationIntervall)
    {
      FileServerPort = fileSyncServerPort;
      InvitationIntervall = invitationIntervall;
    }
    public void start()
    {
      stop();
      // The event is also copied into a local so the thread waits on its own event, even after a
      // later start replaces the field.
      sendingThreadStoppedEvent = new AutoResetEvent(false);
      AutoResetEvent stopped = sendingThreadStoppedEvent;
      sendingThread = new ProtectedThread(() =>
      {
        // Sends first, then waits; WaitOne returns true once stop sets the event, which ends the
        // loop, otherwise it times out after the interval and sends again.
        do
        {
          sendInvitationOnce();
        } while (!stopped.WaitOne(InvitationIntervall));
      });
      sendingThread.Start();
    }
    public void stop()
    {
      if (sendingThread != null)
      {
        if (sendingThreadStoppedEvent != null)
        {
          sendingThreadStoppedEvent.Set();
        }
        // Waits at most 200 ms, then returns whether or not the thread has ended.
        sendingThread.Join(TimeSpan.FromMilliseconds(200));
      }
    }

    public void sendInvitationOnce()
    {
      UdpClient sender = new UdpClient();
      FileSyncServerInvitation invit = new FileSyncServerInvitation()
      {
        mServerIp = getIpAddresses(),
        mServerPort = FileServerPort
      };
      byte[] data = invit.toBytes();
      // The target comes from the FileSyncInvitationAddress app setting; without it the datagram
      // is broadcast to 255.255.255.255.
      sender.Send(data, data.Length, new IPEndPoint(IPAddress.Parse(System.Configuration.ConfigurationManager.AppSettings["FileSyncInvitationAddress"] ?? "255.255.255.255"), InvitationUdpPort));
      sender.Close();
      Console.WriteLine("Sent Invitation: " + invit);
    }

    private static string getIpAddresses()
    {
      StringBuilder sb = new StringBuilder();

      //...Get local machine's host name (DNS name).
      string hostName = Dns.GetHostName();
      IPAddress[] localIPs = Dns.GetHostAddresses(hostName);
      foreach (IPAddress ip in localIPs)
      {
        // Include only IPv4 addresses
        if (!(ip.IsIPv6LinkLocal || ip.IsIPv6Multicast || ip.IsIPv6SiteLocal) &&
            ip.AddressFamily == AddressFamily.InterNetwork)
        {
          if (sb.Length > 0)
            sb.Append("@"); //  delimiter
          sb.Append(ip.ToString());
        }
      }
      return sb.ToString();
    }

    private ProtectedThread sendingThread;
    private AutoResetEvent sendingThreadStoppedEvent;
  }
}

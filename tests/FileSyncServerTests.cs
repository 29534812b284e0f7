/*
 * Runs a FileSyncServer on a free local port with a device manager based on a per-test temp
 * profile, and talks to it with hand-built HTTP/1.1 requests over TcpClient, so headers and body
 * bytes are checked exactly as sent. Each request carries a navbr_info header naming device dev42,
 * so the server works on Devices/dev42/navbr under the root, and putDeviceFile seeds that folder.
 * The tests cover getversion, putfile, getfilelist, getfile and getfolder, the missing-header
 * error, path containment, the progress window and the UDP invitation.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Tar;
using pelvabex.plugins.FileSync;
using valderen.filesync;
using Xunit;

namespace ralnoVan.Tests
{
    /// <summary>The phones' file-sync server (valderen.filesync) on 127.0.0.1, spoken to over raw HTTP.</summary>
    public class FileSyncServerTests : IDisposable
    {
        /// <summary>
        /// ISO-8859-1 maps every byte 0–255 to one char and back, so binary bodies round-trip
        /// unchanged and string lengths equal byte counts.
        /// </summary>
        private static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");
        private readonly string mRoot = Path.Combine(Path.GetTempPath(), "fss-" + Guid.NewGuid().ToString("N"));
        private readonly string mNavbr;
        private readonly int mPort;
        private readonly FileSyncServer mServer;

        public FileSyncServerTests()
        {
            // Set before the server is created, in the in-memory configuration only.
            SetAppSetting("FileSyncInvitationAddress", "127.0.0.1");
            dradevex.Properties.createInstance(mRoot);
            mNavbr = Path.Combine(mRoot, "Devices", "dev42", "navbr");
            mPort = J2meIoTests.freePort();
            // start is called here, so every test begins with a listening server.
            mServer = new FileSyncServer(mPort, dradevex.Directories.NavbrDeviceManager.me());
            mServer.start();
        }

        public void Dispose()
        {
            mServer.stop();
            Directory.Delete(mRoot, true);
        }

        private static void SetAppSetting(string key, string value)
        {
            // Reaches ConfigurationManager's private configSystem and its Configuration to change
            // appSettings in memory; nothing is saved. Remove followed by Add replaces an existing
            // key.
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Configuration cfg = (Configuration)system.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system);
            cfg.AppSettings.Settings.Remove(key);
            cfg.AppSettings.Settings.Add(key, value);
        }

        /// <summary>Sends a POST to /synchronize and returns the body; header gets everything before it.</summary>
        private byte[] post(string query, byte[] body, out string header, bool navbrInfo = true)
        {
            // Connects up to 42 times with 50 ms pauses, about 2 s in all, in case the listener is
            // not accepting yet; the SocketException from the last attempt is rethrown.
            TcpClient c = null;
            for (int i = 0; c == null; i++)
            {
                try { c = new TcpClient("127.0.0.1", mPort); }
                catch (SocketException) { if (i > 40) throw; Thread.Sleep(50); }
            }
            using (c)
            {
                // A null body becomes empty, so Content-Length is 0.
                body = body ?? new byte[0];
                string h = "POST /synchronize?" + query + " HTTP/1.1\r\nHost: 127.0.0.1\r\nContent-Length: " + body.Length + "\r\n"
                    + (navbrInfo ? "navbr_info: deviceid=dev42@microedition.platform=test\r\n" : "") + "\r\n";
                NetworkStream s = c.GetStream();
                // Writing h.Length bytes is correct only because Latin1 gives one byte per char.
                s.Write(Latin1.GetBytes(h), 0, h.Length);
                s.Write(body, 0, body.Length);
                MemoryStream ms = new MemoryStream();
                // CopyTo reads until the server closes the connection, so every answer must end
                // with a close, or this call blocks.
                s.CopyTo(ms);
                string all = Latin1.GetString(ms.ToArray());
                // The header ends at the first blank line; a reply without one makes end -1, and
                // Substring throws.
                int end = all.IndexOf("\r\n\r\n");
                header = all.Substring(0, end);
                return Latin1.GetBytes(all.Substring(end + 4));
            }
        }

        private string postText(string query, bool navbrInfo = true)
        {
            string header;
            return Latin1.GetString(post(query, null, out header, navbrInfo));
        }

        private void putDeviceFile(string name, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(mNavbr, name)));
            File.WriteAllText(Path.Combine(mNavbr, name), text);
        }

        [Fact]
        public void GetVersionIsOneAnswerWithOneHeader()
        {
            string header;
            // The body "1.0" is three bytes, which matches Content-Length: 3.
            byte[] body = post("op=getversion", null, out header);
            Assert.Equal("1.0", Latin1.GetString(body));
            Assert.StartsWith("HTTP/1.1 200 OK", header);
            Assert.Contains("Content-Length: 3", header);
        }

        [Fact]
        public void PutFileStoresTheBodyByteExact()
        {
            // All 256 byte values, which checks that the body is stored byte for byte.
            byte[] data = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
            string header;
            // %FC is ü in Latin-1, so the file name is decoded as Latin-1 and the data lands in
            // Tür.gpx.
            Assert.Equal("OK;", Latin1.GetString(post("op=putfile&file=tracks/T%FCr.gpx", data, out header)));
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(mNavbr, "tracks", "Tür.gpx")));
        }

        [Fact]
        public void GetFileListListsTheDeviceFolder()
        {
            putDeviceFile("maps/a.map", "12345");
            string header;
            pelvabex.io.FileList list = pelvabex.io.FileList.fromBytes(post("op=getfilelist&folder=/maps&maxdepth=2", null, out header));
            // Entry names are relative to the folder and sizes are in bytes, so a five-byte a.map
            // gives "a.map:5".
            Assert.Equal(new[] { "a.map:5" }, list.mEntries.Select(e => e.mName + ":" + e.mSize).ToArray());
        }

        [Fact]
        public void GetFileSendsTheFile()
        {
            putDeviceFile("tracks/Tür.gpx", "<gpx/>");
            Assert.Equal("<gpx/>", postText("op=getfile&file=tracks/T%FCr.gpx"));
            // A leading slash makes no difference; both forms resolve inside the device folder.
            Assert.Equal("<gpx/>", postText("op=getfile&file=/tracks/T%FCr.gpx"));
        }

        [Fact]
        public void GetFolderSendsATarOfTheFiles()
        {
            putDeviceFile("maps/a.map", "aa");
            putDeviceFile("maps/sub/b.map", "bbb");
            string header;
            byte[] tar = post("op=getfolder&folder=maps", null, out header);
            // Content-Length equals the tar size, and FileCount counts files in subfolders too,
            // here 2.
            Assert.Contains("Content-Length: " + tar.Length, header);
            Assert.Contains("FileCount: 2", header);
            using (TarInputStream t = new TarInputStream(new MemoryStream(tar), Encoding.UTF8))
            {
                TarEntry e;
                string found = "";
                while ((e = t.GetNextEntry()) != null)
                {
                    MemoryStream content = new MemoryStream();
                    t.CopyEntryContents(content);
                    found += e.Name + "=" + Encoding.ASCII.GetString(content.ToArray()) + ";";
                }
                // Entry names are relative to the requested folder, and the expected order puts
                // the subfolder's file before a.map.
                Assert.Equal("sub/b.map=bbb;a.map=aa;", found);
            }
        }

        [Fact]
        public void MissingNavbrInfoIsAnError()
        {
            // Without the header the server answers with an ERROR line, while the same info passed
            // as a query parameter is accepted.
            Assert.Equal("ERROR;navbr_info is missing!;Exception", postText("op=getversion", false));
            Assert.Equal("1.0", postText("op=getversion&navbr_info=deviceid=dev42@microedition.platform=test", false));
        }

        [Fact]
        public void PathsStayInsideTheDeviceFolder()
        {
            File.WriteAllText(Path.Combine(mRoot, "secret.txt"), "secret");
            // A relative path that climbs out with ../ and an absolute path to a file outside the
            // device folder are both answered with File not found.
            Assert.StartsWith("ERROR;File not found", postText("op=getfile&file=../../../secret.txt"));
            Assert.StartsWith("ERROR;File not found", postText("op=getfile&file=" + Uri.EscapeDataString(mRoot + "/secret.txt")));
        }

        [Fact]
        public void ProgressWindowShowsTheOperation()
        {
            putDeviceFile("tracks/a.gpx", "a");
            using (Form invoker = new Form { ShowInTaskbar = false })
            {
                invoker.Show();
                // The request runs on a pool thread so this thread can pump messages while the
                // window appears for the operation.
                FileSyncServerProgressWindow window = new FileSyncServerProgressWindow(invoker, null, mServer);
                ThreadPool.QueueUserWorkItem(_ => postText("op=getfile&file=tracks/a.gpx"));
                DateTime until = DateTime.Now.AddSeconds(5);
                // Waits up to 5 seconds for the window's form to become visible.
                while ((window.FindForm() == null || !window.FindForm().Visible) && DateTime.Now < until)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.True(window.FindForm().Visible);
                // One control must show the operation, its text starting with Schicke and ending
                // with the quoted file name.
                Assert.Contains(window.Controls.Cast<Control>(), c => c.Text.StartsWith("Schicke \"") && c.Text.EndsWith("a.gpx\""));
                window.Hide();
                window.FindForm().Close();
            }
        }

        [Fact]
        public void InvitationArrivesOnPort5000AndReadsBack()
        {
            // The receiver binds the invitation port on loopback, so the test fails if another
            // socket already holds it; Receive gives up after 5 s.
            using (UdpClient receiver = new UdpClient(new IPEndPoint(IPAddress.Loopback, FileSyncInviterUdp.InvitationUdpPort)))
            {
                receiver.Client.ReceiveTimeout = 5000;
                var inviter = new FileSyncInviterUdp(mPort, TimeSpan.FromSeconds(5));
                // The bytes received decode to an invitation that names the server's port.
                inviter.sendInvitationOnce();
                IPEndPoint from = null;
                FileSyncServerInvitation inv = FileSyncServerInvitation.fromBytes(receiver.Receive(ref from));
                Assert.Equal(mPort, inv.mServerPort);
                // each invitation closes its socket again
                int open = Directory.GetFiles("/proc/self/fd").Length;
                for (int i = 0; i < 20; i++)
                    inviter.sendInvitationOnce();
                Assert.True(Directory.GetFiles("/proc/self/fd").Length < open + 10);
            }
        }
    }
}

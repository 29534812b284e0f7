/*
 * Drives the javax.microedition.io layer against real local endpoints: an HttpListener on a free
 * loopback port, a server socket opened through Connector, a datagram connection that receives its
 * own packet, files in a temporary directory, and a shell script set as BROWSER. ReadAll drains a
 * java.io.InputStream into a UTF-8 string and closes it; freePort lets the OS pick an unused port
 * by binding port 0 and releasing it; serve echoes request details so the client side can assert
 * on what was really sent. Tests that change DefaultRoot or BROWSER restore them, and listeners
 * and connections are closed in finally blocks.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using javax.microedition.io;
using javax.microedition.io.file;
using Xunit;

namespace ralnoVan.Tests
{
    public class J2meIoTests
    {
        internal static string ReadAll(java.io.InputStream input)
        {
            MemoryStream ms = new MemoryStream();
            byte[] buf = new byte[256];
            int n;
            // The loop ends when read returns 0 or less, which covers the Java end-of-stream value
            // -1.
            while ((n = input.read(buf, 0, buf.Length)) > 0)
            {
                ms.Write(buf, 0, n);
            }
            input.close();
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        /// <summary>A free TCP port on 127.0.0.1 for a server a test starts.</summary>
        internal static int freePort()
        {
            // Port 0 lets the OS choose; the listener is stopped at once so the caller can bind
            // the port.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>Answers each request with its method, content type, user agent and body; /missing gives 404.</summary>
        private static void serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                // GetContext throws once the test closes the listener, which ends this loop and
                // the task running it.
                try { ctx = listener.GetContext(); } catch { return; }
                string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                ctx.Response.StatusCode = ctx.Request.Url.AbsolutePath == "/missing" ? 404 : 200;
                ctx.Response.AddHeader("X-Method", ctx.Request.HttpMethod);
                // The body is "contentType|userAgent|body"; the POST below therefore expects
                // "text/plain|J2ME-Test|data".
                byte[] answer = Encoding.UTF8.GetBytes(ctx.Request.ContentType + "|" + ctx.Request.UserAgent + "|" + body);
                ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                ctx.Response.Close();
            }
        }

        [Fact]
        public void HttpGetAndPost()
        {
            string url = "http://127.0.0.1:" + freePort() + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            Task.Run(() => serve(listener));
            try
            {
                // Three GETs in a row repeat the full open, request and close cycle on fresh
                // connections.
                for (int i = 0; i < 3; i++)
                {
                    HttpConnection get = (HttpConnection)Connector.open(url + "a?x=1");
                    get.setRequestMethod(HttpConnectionImpl.GET);
                    get.setRequestProperty("User-Agent", "J2ME-Test");
                    Assert.Equal(HttpConnectionImpl.HTTP_OK, get.getResponseCode());
                    Assert.Equal("GET", get.getHeaderField("X-Method"));
                    int k = 0;
                    while (get.getHeaderFieldKey(k) != "X-Method") k++;
                    Assert.Equal("GET", get.getHeaderField(k));
                    get.close();
                }

                HttpConnection post = (HttpConnection)Connector.open(url + "b");
                post.setRequestMethod(HttpConnectionImpl.POST);
                post.setRequestProperty("Content-Type", "text/plain");
                post.setRequestProperty("User-Agent", "J2ME-Test");
                // The body is written and the stream closed before getResponseCode, which is where
                // the request result is read.
                java.io.DataOutputStream dos = post.openDataOutputStream();
                dos.write(Encoding.UTF8.GetBytes("data"));
                dos.close();
                Assert.Equal(200, post.getResponseCode());
                Assert.Equal("text/plain|J2ME-Test|data", ReadAll(post.openInputStream()));
                post.close();

                HttpConnection missing = (HttpConnection)Connector.open(url + "missing");
                Assert.Equal(404, missing.getResponseCode());
                missing.close();
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void SocketClientAndServerExchangeData()
        {
            // The configured server address must be what getLocalAddress reports after opening.
            FileAccessTests.SetAppSetting("J2meServerSocketAddress", "127.0.0.1");
            // A socket URL with no host opens a server; port 0 makes the OS pick one, read back
            // through getLocalPort.
            ServerSocketConnection server = (ServerSocketConnection)Connector.open("socket://:0");
            try
            {
                Assert.Equal("127.0.0.1", server.getLocalAddress());
                // acceptAndOpen blocks until the client connects, so the server side runs on a
                // pool task.
                Task<string> serverSide = Task.Run(() =>
                {
                    SocketConnection con = (SocketConnection)server.acceptAndOpen();
                    java.io.DataInputStream input = con.openDataInputStream();
                    java.io.DataOutputStream output = con.openDataOutputStream();
                    // writeUTF and readUTF are length-prefixed, so one call on each side exchanges
                    // exactly one string; the reply appends "-pong".
                    output.writeUTF(input.readUTF() + "-pong");
                    output.flush();
                    // The peer's address and port seen by the server must equal the client's local
                    // endpoint.
                    string peer = con.getAddress() + ":" + con.getPort();
                    con.close();
                    return peer;
                });
                SocketConnection client = (SocketConnection)Connector.open("socket://127.0.0.1:" + server.getLocalPort());
                client.openDataOutputStream().writeUTF("ping");
                Assert.Equal("ping-pong", client.openDataInputStream().readUTF());
                string local = client.getLocalAddress() + ":" + client.getLocalPort();
                client.close();
                Assert.True(serverSide.Wait(5000));
                Assert.Equal(local, serverSide.Result);
                // While the first server holds the port, opening a second server on it must fail
                // with IOException.
                Assert.Throws<java.io.IOException>(() => Connector.open("socket://:" + server.getLocalPort()));
            }
            finally
            {
                server.close();
            }
        }

        [Fact]
        public void StreamBufferReadsAheadAfterAServedRead()
        {
            // Eight bytes behind a buffer of 4: after the first 4 are read, the buffer is expected
            // to refill in the background to 4, holding "efgh".
            StreamBufferAsync stream = new StreamBufferAsync(new MemoryStream(Encoding.ASCII.GetBytes("abcdefgh")), 4);
            for (int i = 0; i < 50 && stream.Available < 4; i++)
            {
                Thread.Sleep(100);
            }
            byte[] buf = new byte[4];
            Assert.Equal(4, stream.Read(buf, 0, 4));
            for (int i = 0; i < 50 && stream.Available < 4; i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(4, stream.Available);
            Assert.Equal(4, stream.Read(buf, 0, 4));
            Assert.Equal("efgh", Encoding.ASCII.GetString(buf));
        }

        [Fact]
        public void DatagramSendAndReceive()
        {
            // A free UDP port is found by binding and closing; the connection then sends to that
            // port and is expected to receive its own datagram there.
            UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            int port = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            probe.Close();
            DatagramConnection con = (DatagramConnection)Connector.open("datagram://127.0.0.1:" + port);
            try
            {
                byte[] data = Encoding.ASCII.GetBytes("hello");
                con.send(con.newDatagram(data, data.Length));
                Datagram received = con.newDatagram(100);
                // receive blocks, so it runs on a task limited to 5 seconds.
                Assert.True(Task.Run(() => con.receive(received)).Wait(5000));
                Assert.Equal("hello", Encoding.ASCII.GetString(received.getData(), received.getOffset(), received.getLength()));
                // The sender address comes back as host:port with no scheme.
                Assert.Equal("127.0.0.1:" + port, received.getAddress());
            }
            finally
            {
                con.close();
            }
        }

        [Fact]
        public void FileConnectionOnLinuxPaths()
        {
            string oldRoot = FileSystemRegistry.DefaultRoot;
            string dir = Path.Combine(Path.GetTempPath(), "j2mefile" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                FileConnection f = (FileConnection)Connector.open("file://" + dir + "/a.txt");
                Assert.False(f.exists());
                f.create();
                Assert.True(f.exists());
                java.io.OutputStream os = f.openOutputStream();
                os.write(Encoding.UTF8.GetBytes("content"));
                os.close();
                Assert.Equal("content", ReadAll(f.openInputStream()));
                // rename takes a bare name and keeps the entry in the same directory.
                f.rename("b.txt");
                Assert.True(File.Exists(Path.Combine(dir, "b.txt")));

                FileConnection folder = (FileConnection)Connector.open("file://" + dir + "/");
                Assert.True(folder.isDirectory());
                Directory.CreateDirectory(Path.Combine(dir, "sub"));
                // Directories are listed with a trailing '/', and "sub/" is expected before
                // "b.txt".
                java.util.Enumeration names = folder.list();
                Assert.Equal("sub/", names.nextElement());
                Assert.Equal("b.txt", names.nextElement());
                Assert.False(names.hasMoreElements());
                // The "*.txt" filter leaves out the sub folder.
                names = folder.list("*.txt", false);
                Assert.Equal("b.txt", names.nextElement());
                Assert.False(names.hasMoreElements());
                ((FileConnection)Connector.open("file://" + dir + "/sub/")).rename("folder");
                Assert.True(Directory.Exists(Path.Combine(dir, "folder")));

                FileConnection b = (FileConnection)Connector.open("file://" + dir + "/b.txt");
                // "content" is 7 UTF-8 bytes.
                Assert.Equal(7, b.fileSize());
                b.delete();
                Assert.False(File.Exists(Path.Combine(dir, "b.txt")));

                string root = (string)FileSystemRegistry.listRoots().nextElement();
                Assert.True(((FileConnection)Connector.open(root)).isDirectory());

                FileSystemRegistry.DefaultRoot = "file://" + dir;
                Assert.Equal("file://" + dir + "/navbr/maps/a.map", FileConnectionImpl.correctPath("file:///home/u/Documents/navbr/maps/a.map"));
                Assert.Equal(dir + "/navbr/a.map", FileConnectionImpl.correctPath("/home/u/Documents/navbr/a.map"));
            }
            finally
            {
                FileSystemRegistry.DefaultRoot = oldRoot;
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Empty lifecycle methods; the class exists only to call platformRequest.
        /// </summary>
        private class TestMidlet : javax.microedition.midlet.MIDlet
        {
            public override void destroyApp(bool p0) { }
            public override void startApp() { }
            public override void pauseApp() { }
        }

        [Fact]
        public void PlatformRequestOpensTheBrowser()
        {
            string dir = Path.Combine(Path.GetTempPath(), "j2mebrowser" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string script = Path.Combine(dir, "browser.sh"), seen = Path.Combine(dir, "seen.txt");
            // The script writes its first argument to seen.txt; BROWSER points to it, and the old
            // value is restored in finally.
            File.WriteAllText(script, "#!/bin/sh\necho \"$1\" > " + seen + "\n");
            string oldBrowser = Environment.GetEnvironmentVariable("BROWSER");
            try
            {
                System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
                Environment.SetEnvironmentVariable("BROWSER", script);
                // An http URL returns true and reaches the script within 5 s of polling; a tel:
                // URL returns false.
                Assert.True(new TestMidlet().platformRequest("http://127.0.0.1/page"));
                for (int i = 0; i < 50 && !File.Exists(seen); i++)
                {
                    Thread.Sleep(100);
                }
                Assert.Equal("http://127.0.0.1/page", File.ReadAllText(seen).Trim());
                Assert.False(new TestMidlet().platformRequest("tel:123"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("BROWSER", oldBrowser);
                Directory.Delete(dir, true);
            }
        }
    }
}

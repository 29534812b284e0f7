/*
 * Runs FileSyncClient against the SyncServer taken from the assembly aliased as stub, using a
 * per-test temp root that holds the client's work folder and one user's server folder. Client
 * records each progress item as "level text" and exposes the last async result's message as Error.
 * Each test seeds files on one or both sides, runs a full sync through sync, and checks the
 * recorded items, the error and the copied files.
 */
extern alias stub;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using pelvabex.plugins.FileSync;
using Xunit;

namespace ralnoVan.Tests
{
    /// <summary>FileSyncClient as Heli starts it (flags 4, file:// working dir) against the stand-in SyncServer on 127.0.0.1.</summary>
    public class FileSyncTests : IDisposable
    {
        private class Client : FileSyncClient
        {
            public readonly List<string> Items = new List<string>();
            public Client(string url, string dir, string password) : base(url, "file://" + dir, "anna", password, 4) { }
            public override void progressCurrentItem(int level, string item) { Items.Add(level + " " + item); }
            /// <summary>
            /// Null when no async result was kept.
            /// </summary>
            public string Error { get { return mLastAsyncResult == null ? null : mLastAsyncResult.getMessage(); } }
        }

        private readonly string mRoot = Path.Combine(Path.GetTempPath(), "filesync-" + Guid.NewGuid().ToString("N"));
        private readonly string mWork, mServerDir, mUrl;
        private readonly stub::SyncServer.SyncServer mServer;

        public FileSyncTests()
        {
            mWork = Path.Combine(mRoot, "work");
            // The user's server files live under server/<user>/overlays, matching work/overlays on
            // the client.
            mServerDir = Path.Combine(mRoot, "server", "anna", "overlays");
            Directory.CreateDirectory(Path.Combine(mWork, "overlays"));
            Directory.CreateDirectory(mServerDir);
            int port = J2meIoTests.freePort();
            // The server knows one user:password pair, and the client URL adds /apemap to the
            // local address.
            mServer = new stub::SyncServer.SyncServer(port, Path.Combine(mRoot, "server"), new[] { "anna:geheim" });
            mUrl = "http://127.0.0.1:" + port + "/apemap";
        }

        public void Dispose()
        {
            mServer.Dispose();
            Directory.Delete(mRoot, true);
        }

        private Client sync(string password = "geheim")
        {
            Client c = new Client(mUrl, mWork, password);
            // run performs the whole sync before it returns, so the results can be checked at
            // once.
            c.run();
            return c;
        }

        [Fact]
        public void NewOverlayIsUploadedButNotTheLog()
        {
            // The bytes include zero, 0xff, a UTF-8 ä pair, CR LF and a lone 0x80, so the upload
            // must be byte-exact and must not go through text conversion.
            byte[] data = { 0, 0xff, 0xc3, 0xa4, 13, 10, 0x80 };
            File.WriteAllBytes(Path.Combine(mWork, "overlays", "Tour ä.gpx"), data);
            File.WriteAllText(Path.Combine(mWork, "ralnoVan.log"), "log");
            Client c = sync();
            Assert.Null(c.Error);
            Assert.Equal(new[] { "1 Schicke: overlays/Tour ä.gpx" }, c.Items);
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(mServerDir, "Tour ä.gpx")));
            // The log file in the work root must not be sent.
            Assert.False(File.Exists(Path.Combine(mRoot, "server", "anna", "ralnoVan.log")));
        }

        [Fact]
        public void ServerFileIsDownloaded()
        {
            Directory.CreateDirectory(Path.Combine(mServerDir, "sub"));
            File.WriteAllText(Path.Combine(mServerDir, "sub", "b.kml"), "<kml/>");
            Client c = sync();
            Assert.Null(c.Error);
            Assert.Equal(new[] { "1 Hole: overlays/sub/b.kml" }, c.Items);
            Assert.Equal("<kml/>", File.ReadAllText(Path.Combine(mWork, "overlays", "sub", "b.kml")));
        }

        [Fact]
        public void UnchangedFilesAreSkipped()
        {
            File.WriteAllText(Path.Combine(mWork, "overlays", "a.gpx"), "a");
            File.WriteAllText(Path.Combine(mServerDir, "b.gpx"), "b");
            // The first run moves one file each way, giving two items; the second run finds
            // nothing changed and reports nothing.
            Assert.Equal(2, sync().Items.Count);
            Client c = sync();
            Assert.Null(c.Error);
            Assert.Empty(c.Items);
        }

        [Fact]
        public void WrongLoginIsReportedAtLevel3()
        {
            File.WriteAllText(Path.Combine(mWork, "overlays", "a.gpx"), "a");
            Client c = sync("falsch");
            Assert.Contains("Anmeldung fehlgeschlagen", c.Error);
            // The login failure comes as a single level-3 item whose text equals Error, and
            // nothing is uploaded.
            Assert.Equal(new[] { "3 " + c.Error }, c.Items);
            Assert.False(File.Exists(Path.Combine(mServerDir, "a.gpx")));
        }
    }
}

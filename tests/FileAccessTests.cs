/*
 * Runs each file access (disk, FTP, and the portable-device access) through one shared sequence of
 * create, upload, download, folder transfer, recursive listing and delete, and checks how wired,
 * network and portable-device phones are found. Each test instance builds a fresh temporary tree:
 * a "pc" source tree and an empty "phone" folder. Every access's remote side maps onto that
 * "phone" folder, so results are checked by reading the disk directly. FtpServer runs a real FTP
 * server over a folder. SetAppSetting rewrites the in-memory appSettings so the code under test
 * reads the test's port and folders. Keys set this way last for the whole process, so several
 * tests set or clear them explicitly.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using dradevex;
using dradevex.Directories;
using valderen.fileaccess;
using Xunit;

namespace ralnoVan.Tests
{
    /// <summary>A real FTP server (Debian's python3-pyftpdlib) on 127.0.0.1, anonymous and writable; stops with Dispose or after 5 minutes.</summary>
    public sealed class FtpServer : IDisposable
    {
        /// <summary>
        /// The process started is timeout, not Python, so the server ends after 300 seconds even if
        /// Dispose never runs.
        /// </summary>
        private readonly Process mProcess;
        public readonly int Port;

        public FtpServer(string dir)
        {
            Port = J2meIoTests.freePort();
            string python = File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3";
            // -w lets the anonymous user write and -d makes dir the FTP root, so "/" on the server
            // is dir.
            mProcess = Process.Start(new ProcessStartInfo("timeout", "300 " + python + " -m pyftpdlib -i 127.0.0.1 -p " + Port + " -w -d \"" + dir + "\"")
            { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            // Both output pipes are read asynchronously and their lines dropped, so a full pipe
            // can't stall the server.
            mProcess.ErrorDataReceived += (s, e) => { };
            mProcess.BeginErrorReadLine();
            mProcess.BeginOutputReadLine();
            // Polls with a TCP connect every 100 ms until the port accepts. It gives up after
            // about 10 s (101 failed tries), or as soon as the process has exited.
            for (int i = 0; ; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Port)) { }
                    break;
                }
                catch (SocketException)
                {
                    if (i > 100 || mProcess.HasExited) throw new Exception("pyftpdlib did not start");
                    Thread.Sleep(100);
                }
            }
            // The port goes into appSettings under PhoneFtpPort, since the tests' FTP URLs carry
            // no port. The key stays set after Dispose.
            FileAccessTests.SetAppSetting("PhoneFtpPort", Port.ToString());
        }

        public void Dispose()
        {
            // SIGTERM: timeout hands it on to the server, where Kill would end timeout alone
            try { Process.Start("kill", mProcess.Id.ToString()).WaitForExit(); } catch (Exception) { }
            // Waits at most 5 s, so a server that ignores the signal doesn't hang the test;
            // timeout still ends it after 300 s.
            mProcess.WaitForExit(5000);
        }
    }

    public class FileAccessTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test and disposes it afterwards. Each test
        /// therefore works in its own GUID-named folder, which Dispose removes with all its
        /// contents.
        /// </summary>
        private readonly string mRoot = Path.Combine(Path.GetTempPath(), "fileaccess-" + Guid.NewGuid().ToString("N"));
        private readonly string mLocal, mRemote;

        public FileAccessTests()
        {
            mLocal = Path.Combine(mRoot, "pc");
            mRemote = Path.Combine(mRoot, "phone");
            Directory.CreateDirectory(Path.Combine(mLocal, "tour", "day2"));
            Directory.CreateDirectory(mRemote);
            // A zero byte, bytes above 127 and CR LF, so the byte-for-byte comparisons catch any
            // transfer that changes the content. The sizes 6 (this file and b.kml) and 3 (c.ovl)
            // reappear in the expected listings.
            File.WriteAllBytes(Path.Combine(mLocal, "a.gpx"), new byte[] { 0, 0xff, 0xc3, 0xa4, 13, 10 });
            File.WriteAllText(Path.Combine(mLocal, "tour", "b.kml"), "<kml/>");
            File.WriteAllText(Path.Combine(mLocal, "tour", "day2", "c.ovl"), "ovl");
        }

        public void Dispose()
        {
            Directory.Delete(mRoot, true);
        }

        /// <summary>Sets (null: removes) an appSettings key for this run, in the configuration Mono's ConfigurationManager holds (it reads its file only once).</summary>
        public static void SetAppSetting(string key, string value)
        {
            // The change is made in the private static configSystem and its non-public
            // Configuration property. It lives only in memory, is written to no file, and holds
            // until the process ends.
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var cfg = (Configuration)system.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system);
            // Removing first means the key ends up with exactly value whether or not it was
            // present; with null it simply stays removed.
            cfg.AppSettings.Settings.Remove(key);
            if (value != null)
                cfg.AppSettings.Settings.Add(key, value);
        }

        private static string[] names(IEnumerable<FileEntry> entries)
        {
            // Sorted ToString texts, so comparisons don't depend on listing order. The expected
            // arrays show files as "name (size)" and folders as "[name]".
            return entries.Select(e => e.ToString()).OrderBy(n => n).ToArray();
        }

        /// <summary>The jobs every IFileAccess does: remoteRoot is the access's path of the folder mRemote.</summary>
        private void listUploadDownloadCreateDelete(IFileAccess fa, string remoteRoot)
        {
            // remoteRoot may end in "/" or not: "/" gives "/maps", "phone/" gives "phone/maps",
            // and mRemote gives mRemote + "/maps".
            string sub = remoteRoot.TrimEnd('/') + "/maps";
            // A folder entry for the root built by hand, because createDirectory and
            // transferFolderOrFile take an entry rather than a path.
            var root = new FileEntry("", true, 0, 0) { FullPathName = remoteRoot };
            fa.createDirectory(root, "maps");
            fa.upload(Path.Combine(mLocal, "a.gpx"), sub, 0, null);
            Assert.Equal(new[] { "a.gpx (6)" }, names(fa.getFiles(sub)));
            // Every access in these tests maps its remote root onto mRemote, so the upload is
            // checked on disk there.
            Assert.Equal(File.ReadAllBytes(Path.Combine(mLocal, "a.gpx")), File.ReadAllBytes(Path.Combine(mRemote, "maps", "a.gpx")));

            string back = Path.Combine(mRoot, "back");
            Directory.CreateDirectory(back);
            // The target folder already holds a different a.gpx, so the download must overwrite
            // it. Because back is a folder, the file name is taken from the remote file.
            File.WriteAllText(Path.Combine(back, "a.gpx"), "old");
            fa.download(sub + "/a.gpx", back, null);
            Assert.Equal(File.ReadAllBytes(Path.Combine(mLocal, "a.gpx")), File.ReadAllBytes(Path.Combine(back, "a.gpx")));

            var disk = new DiskFileAccess();
            // The local tour folder, listed through DiskFileAccess, is copied under the remote
            // root, including its nested day2 folder.
            FileAccessHelpers.transferFolderOrFile(disk, disk.getFiles(mLocal).Single(e => e.Name == "tour"), fa, root, null);
            Assert.Equal("ovl", File.ReadAllText(Path.Combine(mRemote, "tour", "day2", "c.ovl")));
            // The recursive list holds both files and no entry for the day2 folder itself.
            Assert.Equal(new[] { "b.kml (6)", "c.ovl (3)" }, names(fa.getFileListRecursive(remoteRoot.TrimEnd('/') + "/tour", null, -1, null)));
            // down doesn't exist yet. The folder's contents land directly in it, as down/b.kml,
            // not down/tour/b.kml.
            fa.downloadFolder(remoteRoot.TrimEnd('/') + "/tour", Path.Combine(mRoot, "down"), null);
            Assert.Equal("<kml/>", File.ReadAllText(Path.Combine(mRoot, "down", "b.kml")));
            Assert.Equal("ovl", File.ReadAllText(Path.Combine(mRoot, "down", "day2", "c.ovl")));

            FileEntry maps = fa.getFiles(remoteRoot).Single(e => e.Name == "maps");
            // maps still holds a.gpx, so this deletes a non-empty folder; afterwards only tour is
            // left.
            fa.delete(maps, null);
            Assert.Equal(new[] { "[tour]" }, names(fa.getFiles(remoteRoot)));
        }

        [Fact]
        public void DiskFileAccessListsCopiesRenamesAndDeletes()
        {
            using (IFileAccess fa = new DiskFileAccess(mRemote))
            {
                // The single root is the folder given to the constructor with "/" appended.
                Assert.Equal(new[] { mRemote + "/" }, fa.getRoots().Select(r => r.Name).ToArray());
                listUploadDownloadCreateDelete(fa, mRemote);
                // After the shared jobs only tour remains, so Single() picks it.
                fa.renameEntry(fa.getFiles(mRemote).Single(), "trip");
                Assert.Equal(new[] { "[trip]" }, names(fa.getFiles(mRemote)));
            }
        }

        [Fact]
        public void FtpFileAccessWorksOnAnFtpServer()
        {
            using (new FtpServer(mRemote))
            using (IFileAccess fa = new FtpFileAccess("ftp://127.0.0.1"))
            {
                // pyftpdlib serves mRemote as "/", so the shared jobs run on "/".
                Assert.Equal("/", fa.getRoots().Single().Name);
                listUploadDownloadCreateDelete(fa, "/");
                // a folder used before and the root are entered again, wherever the client stands
                fa.upload(Path.Combine(mLocal, "a.gpx"), "/tour", 0, null);
                fa.upload(Path.Combine(mLocal, "tour", "b.kml"), "/", 0, null);
                Assert.True(File.Exists(Path.Combine(mRemote, "tour", "a.gpx")));
                Assert.True(File.Exists(Path.Combine(mRemote, "b.kml")));
            }
        }

        [Fact]
        public void FtpPostTransferUploadsFoldersAndResumesAFile()
        {
            using (new FtpServer(mRemote))
            using (IFileAccess fa = new FtpFileAccess("ftp://127.0.0.1"))
            {
                // The server already holds a.gpx with the first 2 of the local file's 6 bytes;
                // afterwards it must equal the local file.
                File.WriteAllBytes(Path.Combine(mRemote, "a.gpx"), new byte[] { 0, 0xff });
                var progress = new List<string>();
                // Sources and targets pair by index: the tour folder goes to /tour and the file to
                // /a.gpx.
                fa.uploadFolderOrFileMulti(new[] { Path.Combine(mLocal, "tour"), Path.Combine(mLocal, "a.gpx") }, new[] { "/tour", "/a.gpx" }, null,
                    (f, cur, total) => progress.Add(f + " " + cur + "/" + total));
                Assert.Equal("ovl", File.ReadAllText(Path.Combine(mRemote, "tour", "day2", "c.ovl")));
                Assert.Equal(File.ReadAllBytes(Path.Combine(mLocal, "a.gpx")), File.ReadAllBytes(Path.Combine(mRemote, "a.gpx")));
                // 15 = 6 (b.kml) + 3 (c.ovl) + 6 (a.gpx). The last report spans all three files of
                // the batch and names a.gpx, the last source.
                Assert.Equal("a.gpx 15/15", progress.Last());
            }
        }

        [Fact]
        public void WpdFileAccessWorksOnTheStandInDevice()
        {
            // With this key the WPD access presents each subfolder of mRoot as a device. At this
            // point only pc and phone exist, and they are listed in sorted order.
            SetAppSetting("WpdDevicesFolder", mRoot);
            using (IFileAccess fa = new WpdFileAccess(null))
            {
                Assert.Equal(new[] { "pc/", "phone/" }, fa.getRoots().Select(r => r.Name).ToArray());
                // phone/ is the device root that maps onto mRemote.
                listUploadDownloadCreateDelete(fa, "phone/");
                fa.renameEntry(fa.getFiles("phone").Single(), "trip");
                Assert.Equal(new[] { "[trip]" }, names(fa.getFiles("phone")));
            }
            // Cleared because appSettings changes last for the whole process.
            SetAppSetting("WpdDevicesFolder", null);
        }

        private string makePhone(string folder)
        {
            // A phone is a navbr folder with a maps folder and navbr.info. Its deviceid and
            // microedition.platform values come back as the device id and in ToString.
            string navbr = Path.Combine(folder, "navbr");
            Directory.CreateDirectory(Path.Combine(navbr, "maps"));
            File.WriteAllText(Path.Combine(navbr, "navbr.info"), "deviceid=dev7\nmicroedition.platform=TestPhone\n");
            return navbr;
        }

        private static List<IApemapDevice> waitForDevices(IApemapDeviceManager manager)
        {
            var found = new BlockingCollection<List<IApemapDevice>>();
            // The handler is set before start so the first report can't be missed; only Ready
            // reports are collected.
            manager.DevicesChanged = (state, devs) => { if (state == DevicChangedState.Ready) found.Add(devs); };
            manager.start();
            List<IApemapDevice> ret;
            // Waits up to 15 s for the first Ready list and fails the test if none comes.
            Assert.True(found.TryTake(out ret, 15000));
            return ret;
        }

        [Fact]
        public void WiredPhoneIsFoundInAGivenFolder()
        {
            string navbr = makePhone(mRemote);
            // Points the wired search at mRemote. Other drives may yield devices too, so the test
            // picks the one whose root is navbr.
            SetAppSetting("PhoneFolders", mRemote);
            var manager = new ApemapDeviceManagerWired { FillMode = ApemapDriveManagement.SearchMode.eNavbr };
            try
            {
                IApemapDevice dev = waitForDevices(manager).Single(d => d.getRootDir() == navbr);
                Assert.Equal(navbr + " (TestPhone)", dev.ToString());
                Assert.Equal("dev7", dev.getInfo().getDeviceId());
                using (IFileAccess fa = dev.createDirectAccess("maps"))
                {
                    // The direct access on maps has one root, and uploading to it writes into
                    // navbr/maps.
                    fa.upload(Path.Combine(mLocal, "a.gpx"), fa.getRoots().Single().Name, 0, null);
                }
                Assert.True(File.Exists(Path.Combine(navbr, "maps", "a.gpx")));
            }
            finally
            {
                // Stopped in finally so that a failed assertion doesn't leave the manager running.
                manager.stop();
            }
        }

        [Fact]
        public void NetworkPhoneIsFoundAndTakesTheUploadAfterATransfer()
        {
            // Gives Properties a profile folder inside mRoot, where the network device keeps its
            // local copy (the path checked below).
            Properties.createInstance(Path.Combine(mRoot, "profile"));
            // Every message box is answered No without being shown, so no dialog blocks the test.
            // The handler is static, so it is reset in finally.
            Log.MessageBoxHandler = (info, title, buttons, icon) => DialogResult.No;
            string navbr = makePhone(mRemote);
            var manager = new ApemapDeviceManagerNetwork();
            using (new FtpServer(navbr))
            {
                try
                {
                    manager.start();
                    manager.PhoneUrl = "ftp://127.0.0.1/";
                    var dev = (ApemapDeviceNetwork)waitForDevices(manager).Single();
                    Assert.Equal("127.0.0.1", dev.IpAddress);
                    string local = dev.getRootDir();
                    // The local copy lies under the profile's Devices folder, in a folder named
                    // after the deviceid dev7 from navbr.info.
                    Assert.Equal(Path.Combine(mRoot, "profile", "Devices", "dev7", "navbr"), local);
                    File.WriteAllText(Path.Combine(local, "maps", "m.map"), "map");
                    // A non-null starting value, so Assert.Null passes only if the callback ran
                    // with null before startPostTransferAction returned.
                    Exception error = new Exception("not finished");
                    dev.startPostTransferAction(new[] { "maps" }, e => error = e, null);
                    Assert.Null(error);
                    Assert.Equal("map", File.ReadAllText(Path.Combine(navbr, "maps", "m.map")));
                }
                finally
                {
                    manager.stop();
                    Log.MessageBoxHandler = null;
                }
            }
        }

        [Fact]
        public void PortableDevicePhoneIsFoundAndTakesTheUploadAfterATransfer()
        {
            Properties.createInstance(Path.Combine(mRoot, "profile"));
            Log.MessageBoxHandler = (info, title, buttons, icon) => DialogResult.No;
            string navbr = makePhone(mRemote);
            SetAppSetting("WpdDevicesFolder", mRoot);
            // An earlier test in this process may have left PhoneFolders set, so the key is
            // removed before the search.
            SetAppSetting("PhoneFolders", null);
            try
            {
                // Among the devices found in eNavbr mode, exactly one must be a RalrivelDeviceWpd.
                IApemapDevice dev = ApemapDriveManagement.getApemapDirectories(ApemapDriveManagement.SearchMode.eNavbr).OfType<RalrivelDeviceWpd>().Single();
                // The name is the device path "phone/navbr", in the WPD access's "<device>/<path>"
                // form, followed by the platform.
                Assert.Equal("phone/navbr (TestPhone)", dev.ToString());
                // getRootDir gives a local folder here too. The post-transfer action must bring
                // maps/m.map to navbr/maps on the device.
                File.WriteAllText(Path.Combine(dev.getRootDir(), "maps", "m.map"), "map");
                Exception error = new Exception("not finished");
                dev.startPostTransferAction(new[] { "maps" }, e => error = e, null);
                Assert.Null(error);
                Assert.Equal("map", File.ReadAllText(Path.Combine(navbr, "maps", "m.map")));
            }
            finally
            {
                Log.MessageBoxHandler = null;
                SetAppSetting("WpdDevicesFolder", null);
            }
        }
    }
}

/*
 * Checks a set of separate library helpers, one per test, from name checking and process control
 * to threads, downloads, file search, animation, plugins and Windows Forms widgets. Several tests
 * depend on a Unix environment under Mono: they copy /bin/sleep, run chmod, setpriv and xdotool,
 * and start mono on small programs that Compile builds at run time. Non-public types and members
 * are reached through the reflection helpers Call and Field, and AppDir redirects the application
 * folder through ImageManager's static fields until it is disposed. Tests that need files create a
 * folder with TempDir and delete it at the end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using dradevex;
using Xunit;

namespace ralnoVan.Tests
{
    /// <summary>The 004 library parts of issue 13, one job each.</summary>
    public class LibraryPartsTests
    {
        static string TempDir()
        {
            // The GUID suffix keeps folders of repeated or parallel runs apart.
            string d = Path.Combine(Path.GetTempPath(), "h13_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }

        [Fact]
        public void MapNameIsCheckedAndSuggested()
        {
            string adapted = null;
            // validateMapName returns false when the name has to be changed and writes a
            // suggestion into the ref argument; the expected result shows umlauts spelled out and
            // the dot turned into an underscore.
            Assert.False(NameValidator.validateMapName("Höhenweg: Süd.1+", ref adapted));
            Assert.Equal("Hoehenwegzu Sued_1", adapted);
            // The suggestion for "Karte 1.000" is "Karte 1T", and the call reports true.
            Assert.True(NameValidator.generateMapNameSuggestion("Karte 1.000", ref adapted));
            Assert.Equal("Karte 1T", adapted);
            // Too long for a map name: the last words that fit are kept, and the name is not valid.
            Assert.False(NameValidator.validateMapName("Die Wanderkarte rund um den Grossglockner", ref adapted));
            Assert.Equal("rund um den Grossglockner", adapted);
        }

        [Fact]
        public void SystemInfoTextNamesSystemAndFolders()
        {
            // GetInfo returns a text report; the test checks for the OS line, the working folder
            // file list heading, and the absence of any "ERROR" marker.
            string info = dradevex.Analysis.ApemapSystemInfo.GetInfo();
            Assert.Contains("OS:", info);
            Assert.Contains("ape@map Working Folder Files:", info);
            Assert.DoesNotContain("ERROR", info);
        }

        [Fact]
        public void ProcessIsKilledByNamePrefix()
        {
            string dir = TempDir();
            // Prefixing with the current process id makes the name unique on the machine.
            string name = "rvk" + Process.GetCurrentProcess().Id;
            string exe = Path.Combine(dir, name + "sleep");
            // The copy of /bin/sleep carries the prefix in its file name, so the started process's
            // name begins with it.
            File.Copy("/bin/sleep", exe);
            Process.Start("chmod", "+x " + exe).WaitForExit();
            using (Process p = Process.Start(new ProcessStartInfo(exe, "30") { UseShellExecute = false }))
            {
                // A short pause lets the child process start before it is searched for.
                Thread.Sleep(300);
                // The prefix is passed upper-case, so the name match must ignore case; true means
                // a process was found and killed.
                Assert.True(ProcessHelper.FindAndKillProcess(name.ToUpper()));
                Assert.True(p.WaitForExit(5000));
            }
            // Once the child has exited nothing matches, and the call returns false.
            Assert.False(ProcessHelper.FindAndKillProcess(name));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void DeferredCallsAndThreads()
        {
            var calls = new List<string>();
            // create binds 3 and "a" to the delegate; nothing runs until Execute, and each Execute
            // calls the delegate again with the same values.
            ICommand cmd = Command.create((int n, string s) => calls.Add(s + n), 3, "a");
            Assert.Empty(calls);
            cmd.Execute();
            cmd.Execute();
            Assert.Equal(new[] { "a3", "a3" }, calls);

            // The same command run on a thread of its own.
            int threadId = 0;
            // ThreadForwarder wraps the thread built by the factory; the bound command runs on
            // that thread.
            var thread = new dradevex.Threading.ThreadForwarder(dradevex.Threading.ThreadFactory.Create(dradevex.Threading.ThreadType.eNormal,
                Command.create((int n, string s) => { threadId = Thread.CurrentThread.ManagedThreadId; calls.Add(s + n); }, 4, "b")));
            thread.Name = "h13";
            thread.Start();
            // Join with a timeout returns true only if the thread ended within five seconds.
            Assert.True(thread.Join(TimeSpan.FromSeconds(5)));
            Assert.True(thread.IsStopped());
            Assert.Equal("b4", calls.Last());
            // The recorded id differs from the test thread's, so the command really ran on another
            // thread.
            Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, threadId);
            // A failing routine ends its thread only; Stop ends one that does not finish in time.
            var bad = dradevex.Threading.ThreadFactory.Create(dradevex.Threading.ThreadType.eNormal, () => throw new IOException("x"));
            // The exception stays on its own thread: Join still returns true and nothing is thrown
            // into the test.
            bad.Start();
            Assert.True(bad.Join(TimeSpan.FromSeconds(5)));
            var hang = dradevex.Threading.ThreadFactory.Create(dradevex.Threading.ThreadType.eNormal, () => Thread.Sleep(60000));
            hang.Start();
            // The routine sleeps a minute, so Stop with 200 ms must end it; the Join after it
            // confirms that.
            hang.Stop(TimeSpan.FromMilliseconds(200));
            Assert.True(hang.Join(TimeSpan.FromSeconds(5)));
        }

        [Fact]
        public void DownloadEndsAtTimeout()
        {
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Connections that are accepted but never answered are kept here so they stay open
            // until finally closes them.
            var held = new List<TcpClient>();
            var server = new Thread(() =>
            {
                try
                {
                    // First request is answered, the second one never.
                    using (TcpClient c = listener.AcceptTcpClient())
                    {
                        var s = c.GetStream();
                        // The request is read once, up to 4096 bytes, before answering; its
                        // content is ignored.
                        s.Read(new byte[4096], 0, 4096);
                        // A complete HTTP/1.0 reply with a two-byte body "ok" and Connection:
                        // close.
                        byte[] rsp = System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                        s.Write(rsp, 0, rsp.Length);
                    }
                    // The second connection is accepted but never read or answered, so the client
                    // waits until its timeout.
                    held.Add(listener.AcceptTcpClient());
                }
                catch (Exception) { }
            }) { IsBackground = true };
            server.Start();
            try
            {
                using (var wc = new WebClientTimeout())
                {
                    // A new client starts with a 5000 ms timeout.
                    Assert.Equal(5000, wc.Timeout);
                    wc.Timeout = 500;
                    Assert.Equal("ok", wc.DownloadString("http://127.0.0.1:" + port + "/a"));
                    var sw = Stopwatch.StartNew();
                    var ex = Assert.Throws<WebException>(() => wc.DownloadString("http://127.0.0.1:" + port + "/b"));
                    Assert.Equal(WebExceptionStatus.Timeout, ex.Status);
                    // Failing in under four seconds shows the 500 ms setting applied, not the 5000
                    // ms default.
                    Assert.True(sw.ElapsedMilliseconds < 4000);
                }
            }
            finally
            {
                listener.Stop();
                held.ForEach(c => c.Close());
            }
        }

        [Fact]
        public void TilesAreWrittenToFolderTree()
        {
            string dir = TempDir();
            // The content is arbitrary bytes; the test only checks that they are stored unchanged.
            byte[] png = { 0x89, 0x50, 0x4e, 0x47, 1, 2, 3 };
            using (var tc = new DirectoryTileContainer(Path.Combine(dir, "karte.map"), 2, 2))
            {
                tc.addTiled(new MemoryStream(png), 23, 105);
                tc.addTiled(new MemoryStream(png), 0, 0);
                // The tile folder is the container path without its ".map" extension.
                Assert.Equal(Path.Combine(dir, "karte"), tc.getFileName());
                // Columns and rows count up to the highest index added plus one: 23 + 1 = 24 and
                // 105 + 1 = 106.
                Assert.Equal("24", tc.getProperties()["tiledcolumns"]);
                Assert.Equal("106", tc.getProperties()["tiledrows"]);
            }
            // Files are checked after the using block disposes the container; tile 23/105 lands
            // under karte/0_1/1_5 and tile 0/0 under karte/0_0/0_0.
            Assert.Equal(png, File.ReadAllBytes(Path.Combine(dir, "karte", "0_1", "1_5", "map23_105.png")));
            Assert.True(File.Exists(Path.Combine(dir, "karte", "0_0", "0_0", "map0_0.png")));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void FilesAreFoundRecursively()
        {
            string dir = TempDir();
            Directory.CreateDirectory(Path.Combine(dir, "sub", "deep"));
            // The files mix extensions, upper and lower case, and three folder depths.
            foreach (string f in new[] { "a.gpx", "x.txt", "sub/b.GPX", "sub/c.kml", "sub/deep/d.gpx" })
                File.WriteAllText(Path.Combine(dir, f), "");
            var found = new List<string>();
            // Depth -1 searches without limit, and matching ignores extension case, so b.GPX and
            // deep/d.gpx are included.
            dradevex.io.FileUtil.getFiles(dir, true, new[] { ".gpx", ".kml" }, -1, found);
            Assert.Equal(new[] { "a.gpx", "b.GPX", "c.kml", "d.gpx" }, found.Select(Path.GetFileName).OrderBy(s => s));
            found.Clear();
            // A depth of 2 covers the top folder and sub but not sub/deep, so d.gpx is missing.
            dradevex.io.FileUtil.getFiles(dir, true, new[] { ".gpx" }, 2, found);
            Assert.Equal(new[] { "a.gpx", "b.GPX" }, found.Select(Path.GetFileName).OrderBy(s => s));
            // a folder the user may not read is passed over (root reads all, so the search runs as nobody)
            Directory.CreateDirectory(Path.Combine(dir, "locked"));
            // Mode 000 makes the folder unreadable to any user except root.
            Process.Start("chmod", "000 " + Path.Combine(dir, "locked")).WaitForExit();
            string app = Path.Combine(dir, "ralnoVan.exe"); // a copy nobody may read wherever the checkout lies
            // The copy sits in dir so the child program finds it through MONO_PATH.
            File.Copy(typeof(PluginManagerNet).Assembly.Location, app);
            // The child program searches the folder given as its argument and prints only the
            // number of files found.
            Compile(@"class Run { static void Main(string[] a) { var l = new System.Collections.Generic.List<string>();
                dradevex.io.FileUtil.getFiles(a[0], true, new[] { "".gpx"" }, -1, l); System.Console.Write(l.Count); } }", Path.Combine(dir, "run.exe"), app);
            string args = "\"" + Path.Combine(dir, "run.exe") + "\" \"" + dir + "\"";
            // Under root, setpriv runs mono as uid and gid 65534 with no groups, since root could
            // read the locked folder anyway.
            var psi = Environment.UserName == "root" ? new ProcessStartInfo("setpriv", "--reuid=65534 --regid=65534 --clear-groups mono " + args) : new ProcessStartInfo("mono", args);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.EnvironmentVariables["MONO_PATH"] = Path.GetDirectoryName(app);
            using (Process p = Process.Start(psi))
            {
                // Three .gpx files (a, b.GPX, d) are found, so the locked folder is skipped rather
                // than ending the search.
                Assert.Equal("3", p.StandardOutput.ReadToEnd());
                Assert.True(p.WaitForExit(20000));
            }
            // Access is restored so that Directory.Delete can remove the folder.
            Process.Start("chmod", "700 " + Path.Combine(dir, "locked")).WaitForExit();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void EasedValueAnimationEndsAtTarget()
        {
            var frames = new List<double[]>();
            var done = new ManualResetEvent(false);
            // The assertion below treats 300 as the duration and 20 as the frame interval in ms: a
            // linear first step for the first value would be 100 * 20 / 300 ≈ 6.67.
            var anim = new zaltalin.map.Gui.ActiveNaturalInterpolatorNd(300, 20, new[] { 0.0, 10.0 }, new[] { 100.0, 20.0 }, (v, ms) =>
            {
                // A clone is stored so each recorded frame keeps the values of that call; the list
                // is locked because the callback runs off the test thread.
                lock (frames) frames.Add((double[])v.Clone());
                // The event is set once the first value reaches its target of 100.
                if (v[0] == 100.0) done.Set();
                return true;
            });
            anim.start();
            Assert.True(done.WaitOne(3000));
            anim.stop();
            lock (frames)
            {
                Assert.True(frames.Count > 3);
                // The first value never moves backwards from one frame to the next.
                for (int i = 1; i < frames.Count; i++) Assert.True(frames[i][0] >= frames[i - 1][0]);
                Assert.Equal(20.0, frames.Last()[1]);
                // Eased: the first frame moves less than a linear step would.
                Assert.True(frames[0][0] < 100.0 * 20 / 300);
            }
        }

        [Fact]
        public void ShopLinkIsHandedToBrowser()
        {
            string dir = TempDir();
            string log = Path.Combine(dir, "url.txt");
            string browser = Path.Combine(dir, "browser.sh");
            // The fake browser writes its first argument to url.txt.
            File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" > " + log + "\n");
            Process.Start("chmod", "+x " + browser).WaitForExit();
            string old = Environment.GetEnvironmentVariable("BROWSER");
            // The link is expected to open through the program named in BROWSER, so the variable
            // points at the script and is restored afterwards.
            Environment.SetEnvironmentVariable("BROWSER", browser);
            try
            {
                ShopAccess.orderProduct(ShopAccess.Products.ApemapBundle, 2);
                // The browser starts asynchronously, so the test polls for up to five seconds for
                // the log file.
                for (int i = 0; i < 50 && !File.Exists(log); i++) Thread.Sleep(100);
                // The quantity 2 shows up as external_qty in the URL.
                Assert.Equal("http://product.example/shop3/index.php?action=add_product&products_id=4&external_qty=2", File.ReadAllText(log).Trim());
            }
            finally
            {
                Environment.SetEnvironmentVariable("BROWSER", old);
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Assembly under test, used to look up non-public types by their full names.
        /// </summary>
        static readonly System.Reflection.Assembly App = typeof(NameValidator).Assembly;

        /// <summary>
        /// Picks the one method with this name and argument count whose parameters accept the given
        /// arguments; a null argument matches only reference-type parameters, and Single throws
        /// when none or several fit. Pass null as target for static methods.
        /// </summary>
        static object Call(Type t, object target, string name, params object[] args) =>
            t.GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance)
                .Single(m => m.Name == name && m.GetParameters().Length == args.Length && m.GetParameters().Zip(args, (p, a) => a == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(a)).All(b => b))
                .Invoke(target, args);


        /// <summary>Points the application folder (ImageManager.getApplicationDir) at dir until disposed;
        /// under the test runner the executable is xunit.console.exe.</summary>
        static IDisposable AppDir(string dir)
        {
            // The private design state and the directory field are both saved before being
            // changed, and the returned Restore puts them back on Dispose.
            var state = typeof(dradevex.util.ImageManager).GetField("mDesignState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            object old = state.GetValue(null);
            string oldDir = dradevex.util.ImageManager.mApplicationDir;
            state.SetValue(null, Enum.Parse(state.FieldType, "eDesignTime"));
            dradevex.util.ImageManager.mApplicationDir = dir;
            return new Restore(() => { state.SetValue(null, old); dradevex.util.ImageManager.mApplicationDir = oldDir; });
        }

        /// <summary>
        /// Runs its action on Dispose, which lets a using block restore state.
        /// </summary>
        class Restore : IDisposable
        {
            readonly Action a;
            public Restore(Action a) { this.a = a; }
            public void Dispose() { a(); }
        }

        /// <summary>
        /// Reads a public instance field by name from the object's runtime type.
        /// </summary>
        static object Field(object o, string name) => o.GetType().GetField(name).GetValue(o);

        [Fact]
        public void CoordinateTextInEachFormat()
        {
            Type r = App.GetType("dradevex.CoordinateRenderer");
            Type f = r.GetNestedType("DestinationFormat");
            // Latitude 47.2625, longitude -11.395, altitude 0.
            var c = new Coordinate(47.2625, -11.395, 0);
            // ToString is called once for each format value in declaration order, giving the four
            // texts below.
            var texts = Enum.GetValues(f).Cast<object>().Select(v => (string)Call(r, null, "ToString", c, v)).ToArray();
            // Worked through: 0.2625° × 60 = 15.75' = 15'45'', and 0.395° × 60 = 23.7' = 23'42''.
            Assert.Equal(new[] {
                "B: 47.262500° L: -11.395000°",
                "B: 47°15.7500' L: -11°23.7000'",
                "B: 47°15'45'' L: -11°23'42''",
                "B: 47°15'45.00'' L: -11°23'42.00''" }, texts);
            // A null coordinate yields an empty text or null; ?? folds both into "".
            Assert.Equal("", Call(r, null, "ToString", null, Enum.ToObject(f, 0)) ?? "");
        }

        [Fact]
        public void Hgt3DownloadFolderFromIndexFile()
        {
            string dir = TempDir();
            // Index lines hold "file;folder"; the expected results show the space after ';' being
            // trimmed, while "kaputt" has no separator.
            File.WriteAllLines(Path.Combine(dir, "Hgt3FileIndex.txt"), new[] { "N47E011.hgt.zip; Eurasia", "N47E012.hgt.zip;Eurasia2", "kaputt" });
            using (AppDir(dir))
            {
                object idx = Activator.CreateInstance(App.GetType("dradevex.CheckedTasks.Hgt3FileIndex"));
                // The lookup ignores case and matches with or without the ".zip" suffix.
                Assert.Equal("Eurasia", Call(idx.GetType(), idx, "getDownloadFolder", "n47e011.hgt"));
                Assert.Equal("Eurasia2", Call(idx.GetType(), idx, "getDownloadFolder", "N47E012.hgt.zip"));
                // A file missing from the index gives null.
                Assert.Null(Call(idx.GetType(), idx, "getDownloadFolder", "S10W070.hgt"));
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void MapExportKeepsFittingMapsByScale()
        {
            var msg = new ParameterHash();
            // lon@lat of top left, top right, bottom left, bottom right
            string box(double w, double n, double e, double s) => string.Join("@", new[] { w, n, e, n, w, s, e, s }.Select(v => v.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            // Each map entry is name@file@corners@scale.
            msg.SetString("map0", "Gross@gross.map@" + box(10.5, 48, 12.5, 46.5) + "@50000");
            msg.SetString("map1", "Rand@rand.map@" + box(11.9, 47.5, 13, 47) + "@25000");
            msg.SetString("map2", "Weit@weit.map@" + box(14, 47.5, 15, 47) + "@25000");
            msg.SetString("map3", "Ohne@ohne.map@" + box(10.5, 48, 12.5, 46.5) + "@0");
            msg.SetString("map4", "Fein@fein.map@" + box(10.9, 47.6, 12.1, 46.9) + "@10000");
            // The area spans 11 to 12 in one axis and 47 to 47.5 in the other.
            msg.SetString("area", "11@47.5@12@47");
            object export = Activator.CreateInstance(App.GetType("dradevex.KoamMapExportEx_t"), msg);
            // From the result: Rand reaches only from 11.9, Weit lies fully outside, and Ohne has
            // scale 0; only Gross and Fein cover the whole area and remain.
            Call(export.GetType(), export, "cleanupNotFittingMaps");
            // Sorting by ascending scale puts Fein (10000) ahead of Gross (50000).
            Call(export.GetType(), export, "sortMapsByScale");
            var names = ((System.Collections.IEnumerable)Field(export, "mMaps")).Cast<object>().Select(m => (string)Field(m, "mMapName"));
            Assert.Equal(new[] { "Fein", "Gross" }, names);
        }

        [Fact]
        public void BackgroundTaskRunsBehindBusyOverlay()
        {
            using (var form = new Form { Size = new System.Drawing.Size(400, 300) })
            {
                form.Show();
                var indicator = dradevex.gui.progress.ActivityIndicatorView.me();
                bool shown = false;
                // The task sleeps 800 ms while the last delegate runs during the wait; shown
                // becomes true if at any call the indicator was on the form, visible and shown.
                dradevex.gui.GuiTools.ExecuteBackgroundTaskWait(form, "Bitte warten", () => Thread.Sleep(800), p =>
                {
                    shown |= indicator.Parent == form && indicator.Visible && indicator.IsShown();
                    return true;
                });
                Assert.True(shown);
                // Once the call returns, the indicator has been removed from the form.
                Assert.Null(indicator.Parent);
                Assert.False(indicator.IsShown());
                // An exception from the task reaches the caller with its type and message
                // unchanged.
                var ex = Assert.Throws<IOException>(() => dradevex.gui.GuiTools.ExecuteBackgroundTaskWait(form, "Fehler", () => throw new IOException("weg")));
                Assert.Equal("weg", ex.Message);
            }
        }

        [Fact]
        public void TopmostMessageBoxClosesWithOk()
        {
            bool ownerTopMost = false;
            string title = null;
            var result = LcduiTests.WhileModal(() => dradevex.gui.TopMostMessageBox.Show("Hallo", "Titel"), f =>
            {
                title = f.Text;
                // The message box must be owned by a topmost form.
                ownerTopMost = f.Owner != null && f.Owner.TopMost;
                // The first visible button closes the box with OK.
                LcduiTests.All(f).OfType<Button>().First(b => b.Visible).PerformClick();
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("Titel", title);
            Assert.True(ownerTopMost);
        }

        [Fact]
        public void SplashScreenFadesOut()
        {
            var splash = dradevex.gui.SplashScreen.me();
            // mForm is private and filled in after show returns, so the loop polls it for up to
            // three seconds.
            var formField = typeof(dradevex.gui.SplashScreen).GetField("mForm", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            splash.show();
            Form f = null;
            var sw = Stopwatch.StartNew();
            while (f == null && sw.ElapsedMilliseconds < 3000) { Thread.Sleep(20); f = (Form)formField.GetValue(splash); }
            Assert.NotNull(f);
            while (!f.IsHandleCreated && sw.ElapsedMilliseconds < 3000) Thread.Sleep(20);
            var opacities = new List<double>();
            while (!f.IsDisposed && sw.ElapsedMilliseconds < 8000)
            {
                // Opacity is read on the form's own thread; Invoke fails once the form is disposed
                // mid-loop, and those failures are ignored.
                try { opacities.Add((double)f.Invoke(new Func<double>(() => f.Opacity))); } catch (Exception) { }
                Thread.Sleep(30);
            }
            Assert.True(f.IsDisposed);
            // The samples must include full opacity and at least one partial value, showing a fade
            // rather than a plain close.
            Assert.Contains(1.0, opacities);
            Assert.Contains(opacities, o => o > 0 && o < 0.9);
        }

        [Fact]
        public void PluginsAreFoundAndChosenForFile()
        {
            // The plugin folder is beside the program, so a small program of its own runs the manager.
            string dir = TempDir();
            string pluginDir = Path.Combine(dir, "plugins", "net");
            Directory.CreateDirectory(pluginDir);
            string app = typeof(PluginManagerNet).Assembly.Location;
            var src = new Dictionary<string, string>();
            // Each provider's constructor throws unless the file starts with its letter, so the
            // manager must choose by content; both claim the "tpx" extension.
            foreach (string n in new[] { "A", "B" })
                src[n] = "public class Provider" + n + " : dradevex.INamedLocationProvider { public Provider" + n + "(string f) { if (!System.IO.File.ReadAllText(f).StartsWith(\"" + n + "\")) throw new System.Exception(); }"
                    + " public static string getPluginDescription() { return \"Format " + n + "\"; } public static string[] getPluginFileExtentions() { return new[] { \"tpx\" }; }"
                    + " public dradevex.INamedLocation moveNext() { return null; } public void reset() { } public dradevex.NamedLocationProviderProperties getProperties() { return null; } public void Dispose() { } }\n";
            // One provider is in the plugin folder, the other in the program itself.
            Compile(src["B"], Path.Combine(pluginDir, "testplugin.dll"), app);
            // Provider A is compiled into run.exe along with Run, which loads the profile folder
            // and then creates two managers one after the other, printing the providers, the
            // choices for both files, the gpx count, and whether the list file exists.
            Compile(src["A"] + @"class Run { static void Main(string[] a) {
                dradevex.Properties.createInstance(a[0]);
                dradevex.Log.MessageBoxHandler = (i, t, b, c) => { System.Console.WriteLine(""error "" + i); return System.Windows.Forms.DialogResult.OK; };
                for (int r = 0; r < 2; r++) {
                    var pm = (dradevex.PluginManagerNet)System.Activator.CreateInstance(typeof(dradevex.PluginManagerNet), true);
                    foreach (var d in pm.getNamedLocationProviders()) System.Console.WriteLine(d.getDescription());
                    System.Console.WriteLine(""chosen "" + pm.getNamedLocationProvider(a[1]).getDescription() + "", "" + pm.getNamedLocationProvider(a[2]).getDescription() + "", gpx "" + pm.getNamedLocationProviders(new[] { ""gpx"" }).Length);
                    System.Console.WriteLine(System.IO.File.Exists(System.IO.Path.Combine(a[0], ""apemap_net_plugins.txt"")));
                } } }", Path.Combine(dir, "run.exe"), app, "System.Windows.Forms.dll");
            string file = Path.Combine(dir, "orte.tpx");
            File.WriteAllText(file, "B;Innsbruck");
            // a file without extension is tried with every provider
            File.WriteAllText(Path.Combine(dir, "orte"), "B;Hall");
            // Arguments are the profile folder, the .tpx file and the file without extension; dir
            // is the working folder so run.exe is found.
            var psi = new ProcessStartInfo("mono", "run.exe \"" + Path.Combine(dir, "profile") + "\" \"" + file + "\" \"" + Path.Combine(dir, "orte") + "\"") { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = dir };
            psi.EnvironmentVariables["MONO_PATH"] = Path.GetDirectoryName(app);
            string output;
            using (Process p = Process.Start(psi))
            {
                output = p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(20000));
            }
            // The first manager investigates the assemblies and lists them; the second reads the list.
            string once = "Format B\nFormat A\nchosen Format B, Format B, gpx 0\nTrue\n";
            // Carriage returns are stripped so the comparison does not depend on the platform's
            // line endings.
            Assert.Equal(once + once, output.Replace("\r", ""));
            Directory.Delete(dir, true);
        }

        static void Compile(string src, string output, params string[] refs)
        {
            // System.dll is always referenced; an output ending in ".exe" becomes an executable,
            // anything else a library.
            var opts = new System.CodeDom.Compiler.CompilerParameters(new[] { "System.dll" }.Concat(refs).ToArray(), output) { GenerateExecutable = output.EndsWith(".exe") };
            var res = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(opts, src);
            // Compiler errors become the assertion message.
            Assert.False(res.Errors.HasErrors, string.Join("\n", res.Errors.Cast<object>()));
        }

        [Fact]
        public void TrackAndMapSettingsAreEditedInPropertyView()
        {
            var track = zaltalin.settings.track.TrackSettings.me();
            var free = zaltalin.map.FreeMapSettings.me();
            var changed = new List<string>();
            // Changed passes the name of the changed property.
            track.Changed += changed.Add;
            free.Changed += changed.Add;
            using (var form = new Form { Size = new System.Drawing.Size(700, 500) })
            {
                var view = new zaltalin.Gui.property.PropertyView { Dock = DockStyle.Fill };
                form.Controls.Add(view);
                // Controls of both the track and the map settings are used below, so both selected
                // objects are expected in the view.
                view.SelectedObject = track;
                view.SelectedObject = free;
                form.Show();
                var all = LcduiTests.All(view).ToList();
                // The first "Strichstärke" is the normal track line.
                all.OfType<TrackBar>().First(c => c.Name == "Strichstärke").Value = 7;
                Assert.Equal(7, track.TrackStyleNormal.Line.PenSize);
                Assert.Equal(7f, track.TrackStyleNormal.Line.Pen.Width);
                // Three "Aktiv" check boxes appear across the selected objects.
                Assert.Equal(3, all.OfType<CheckBox>().Count(c => c.Name == "Aktiv"));
                // Clicking a check box sets its CheckState.
                all.OfType<CheckBox>().First(c => c.Name == "Aktiv").CheckState = CheckState.Checked;
                // Checking the first box makes that operation the only active one.
                Assert.Equal(new[] { "GPX In Nodepad öffnen" }, track.GetActiveTrackOperations().Select(o => o.DisplayName));
                var mode = all.OfType<ComboBox>().Single(c => c.Text == "Fehlerdialog anzeigen");
                // The item is chosen by its display text, and the map settings' error mode must
                // follow.
                mode.SelectedItem = mode.Items.Cast<object>().Single(i => i.ToString() == "Ignorieren");
                Assert.Equal(zaltalin.map.DownloadSettings.EMode.DoNothing, free.DownloadSettings.ErrorMode);
                // Distinct collapses repeated notifications while keeping the order of first
                // change.
                Assert.Equal(new[] { "PenSize", "IsEnabled", "ErrorMode" }, changed.Distinct());
            }
        }

        [Fact]
        public void ButtonComboDropDownSelectsItem()
        {
            using (var form = new Form { StartPosition = FormStartPosition.Manual, Location = new System.Drawing.Point(50, 50), Size = new System.Drawing.Size(300, 200) })
            {
                var combo = new zaltalin.Gui.ButtonCombo { Text = "Sortierung", Location = new System.Drawing.Point(10, 10), Size = new System.Drawing.Size(120, 25) };
                combo.Items.AddRange(new object[] { "Name", "Datum", "Größe" });
                combo.SelectedItem = "Name";
                int changes = 0;
                combo.SelectedIndexChanged += (a, b) => changes++;
                form.Controls.Add(combo);
                form.Show();
                Application.DoEvents();
                // PerformClick opens the drop-down menu.
                combo.PerformClick();
                Application.DoEvents();
                // The open drop-down (Mono keeps every tool strip in ToolStripManager.toolstrips).
                var strips = (System.Collections.IEnumerable)typeof(ToolStripManager).GetField("toolstrips", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
                // The one visible ContextMenuStrip among the tracked strips is the open drop-down.
                var menu = strips.Cast<WeakReference>().Select(w => w.Target).OfType<ContextMenuStrip>().Single(m => m.Visible);
                Assert.Equal(new[] { "Name", "Datum", "Größe" }, menu.Items.Cast<ToolStripMenuItem>().Select(i => i.Text));
                // The item matching the current selection is shown checked.
                Assert.True(((ToolStripMenuItem)menu.Items[0]).Checked);
                var r = menu.Items[1].Bounds;
                // The center of the second item is turned into screen coordinates for a real mouse
                // click.
                var p = menu.PointToScreen(new System.Drawing.Point(r.X + r.Width / 2, r.Y + r.Height / 2));
                // xdotool moves the pointer and clicks, so this needs a running X display.
                Process.Start(new ProcessStartInfo("xdotool", "mousemove " + p.X + " " + p.Y + " click 1") { UseShellExecute = false }).WaitForExit();
                var sw = Stopwatch.StartNew();
                // Messages are pumped for up to five seconds until the selection change arrives.
                while (changes == 0 && sw.ElapsedMilliseconds < 5000) { Application.DoEvents(); Thread.Sleep(20); }
                Assert.Equal(1, changes);
                Assert.Equal("Datum", combo.SelectedItem);
                Assert.Equal(1, combo.SelectedIndex);
            }
        }
    }
}

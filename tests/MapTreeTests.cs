/*
 * Drives the map search screen MapTree through its real Windows Forms UI, using map description
 * files written into two temporary folders. Each test opens the screen and pumps the message loop
 * with waitFor until the background search has filled the tree. Dialogs the screen raises are
 * answered by onDialog timers, which are armed before the click that opens them. Results are read
 * from the tree's vendor and map nodes and from the export table of the shared phone selection.
 * close waits for the search thread to end before closing, and Dispose clears the place search URL
 * setting and deletes the whole temporary tree.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using dradevex;
using dradevex.main;
using dradevex.util;
using Xunit;

namespace ralnoVan.Tests
{
    /// <summary>The map search screen MapTree over map description files in two folders.</summary>
    public class MapTreeTests : IDisposable
    {
        /// <summary>
        /// A new folder per test instance, so each test gets its own map files and its own profile.
        /// </summary>
        private readonly string mRoot = Path.Combine(Path.GetTempPath(), "maptree-" + Guid.NewGuid().ToString("N"));
        private readonly string mDir1, mDir2;

        public MapTreeTests()
        {
            mDir1 = Path.Combine(mRoot, "karten1");
            mDir2 = Path.Combine(mRoot, "karten2");
            Directory.CreateDirectory(mDir1);
            Directory.CreateDirectory(mDir2);
            // The profile lives under the temporary root, so the settings the tests write, such as
            // the search folders and the cache, are deleted with it. The phone list is copied in
            // so the phone selection dialog has entries to pick.
            Properties.createInstance(Path.Combine(mRoot, "profile"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "phones.xml"), Path.Combine(mRoot, "profile", "phones.xml"));
            // Both Karwendel files have the same vendor and Group=true. The export tests rely on
            // exactly these two maps being handed over together.
            File.WriteAllText(Path.Combine(mDir1, "karwendel50.gvg"), "Name=Karwendel\nVendor=Kompass\nScale=50000\nTopLeft=47.60,11.20\nBottomRight=47.30,11.80\nGroup=true\n");
            File.WriteAllText(Path.Combine(mDir1, "karwendel25.gvg"), "Name=Karwendel Nord\nVendor=Kompass\nScale=25000\nTopLeft=47.55,11.30\nBottomRight=47.40,11.60\nGroup=true\n");
            File.WriteAllText(Path.Combine(mDir2, "wetterstein.gvg"), "Name=Wetterstein\nVendor=Alpenverein\nScale=25000\nTopLeft=47.45,10.95\nBottomRight=47.35,11.20\n");
        }

        public void Dispose()
        {
            // The place search test changes this application setting, so it is reset here even
            // when that test fails.
            FileAccessTests.SetAppSetting("GeonamesSearchUrl", null);
            Directory.Delete(mRoot, true);
        }

        /// <summary>Runs the message loop until the condition holds (15 s at most).</summary>
        internal static void waitFor(Func<bool> condition)
        {
            // Application.DoEvents lets queued UI work run while the test thread waits. After 15 s
            // the final assert fails the test instead of letting it hang.
            var sw = Stopwatch.StartNew();
            while (!condition() && sw.ElapsedMilliseconds < 15000)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(condition());
        }

        /// <summary>Once a window with that title shows, act on it (on its own thread).</summary>
        private static IDisposable onDialog(string title, Action<Form> act)
        {
            // A Windows Forms timer ticks on the UI thread and keeps ticking while a modal dialog
            // runs its own message loop. That is how a dialog opened by PerformClick can be
            // answered before that click returns.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Text == title && x.Visible);
                if (f == null) return;
                // Disposing the timer on the first match makes act run only once. The returned
                // timer lets a caller stop waiting for a dialog that never shows.
                timer.Dispose();
                f.Invoke((Action)(() => act(f)));
            };
            timer.Start();
            return timer;
        }

        /// <summary>Closes the screen once its search thread has ended.</summary>
        private static void close(MapTree tree)
        {
            // mSearchThread is private, so it is read by reflection. Closing only after IsAlive
            // turns false means the search has finished before the form goes away.
            object thread = typeof(MapTree).GetField("mSearchThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tree);
            waitFor(() => !(bool)thread.GetType().GetProperty("IsAlive").GetValue(thread));
            tree.Close();
        }

        private static T find<T>(Control parent, string name) where T : Control
        {
            // Controls.Find searches all nested controls. Single throws if the name is missing or
            // used twice, which fails the test at once.
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static void click(Form f, string text)
        {
            // The recursive lambda flattens the whole control tree, so a button nested inside
            // panels is still found by its caption. First throws if no button matches.
            Func<Control, Control[]> all = null;
            all = c => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(all(x))).ToArray();
            all(f).OfType<Button>().First(b => b.Text == text).PerformClick();
        }

        private static TreeNode[] maps(MapTree tree)
        {
            TreeView view = find<TreeView>(tree, "treeView1");
            // Node 0 is the root, its children are vendor nodes, and their children are the map
            // nodes. Only that map level is returned.
            return view.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(v => v.Nodes.Cast<TreeNode>()).ToArray();
        }

        private static string vendors(MapTree tree)
        {
            // Builds text in the form vendor:map,map;vendor:map. Maps are sorted within each
            // vendor so the string does not depend on insertion order, while vendor order stays as
            // it is in the tree.
            return string.Join(";", find<TreeView>(tree, "treeView1").Nodes[0].Nodes.Cast<TreeNode>()
                .Select(v => v.Text + ":" + string.Join(",", v.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t))));
        }

        private static MapTree open(MapTree.MapVendor_t vendors = MapTree.MapVendor_t.eMapVendorKompass | MapTree.MapVendor_t.eMapVendorAlpenverein)
        {
            MapTree tree = new MapTree(vendors);
            tree.Show();
            return tree;
        }

        [Fact]
        public void EmptySearchTellsThenFoldersSetListMapsByVendor()
        {
            // With no folders configured, the screen reports this in an Information box when it
            // opens. The handler is registered before open so it is already waiting when the box
            // appears.
            bool told = false;
            onDialog("Information", f => { told = true; f.Close(); });
            using (MapTree tree = open())
            {
                waitFor(() => told);
                Assert.Empty(maps(tree));

                // button1 opens the folder dialog. Both folders are added in this order and
                // confirmed, and that order must carry through into MapSearchPathes.
                onDialog("Kartenverzeichnisse", f =>
                {
                    foreach (string dir in new[] { mDir1, mDir2 })
                    {
                        find<TextBox>(f, "mFolder").Text = dir;
                        find<Button>(f, "add").PerformClick();
                    }
                    find<Button>(f, "ok").PerformClick();
                });
                find<Button>(tree, "button1").PerformClick();
                Assert.Equal(new[] { mDir1, mDir2 }, zaltalin.MapSearchPathes.me().GetDirectories());
                waitFor(() => maps(tree).Length == 3);
                // Map nodes read "name (1:scale)". The two maps of the first folder appear under
                // one vendor, and the map of the second folder appears under the other.
                Assert.Equal("Kompass:Karwendel (1:50000),Karwendel Nord (1:25000);Alpenverein:Wetterstein (1:25000)", vendors(tree));
                close(tree);
            }
        }

        [Fact]
        public void DetailsAndStartHandMapsOfTheSetWithScaleStepsToPhoneSelection()
        {
            // A fourth map with the same vendor as the Karwendel pair but without Group=true,
            // covering a much larger area at 1:100000.
            File.WriteAllText(Path.Combine(mDir2, "tirol.gvg"), "Name=Tirol\nVendor=Kompass\nScale=100000\nTopLeft=47.70,10.00\nBottomRight=46.80,12.90\n");
            // The search folders setting holds its paths separated by '|'.
            Properties.inst().setString("MapSearch", "Directories", mDir1 + "|" + mDir2);
            using (MapTree tree = open())
            {
                waitFor(() => maps(tree).Length == 4);
                TreeView view = find<TreeView>(tree, "treeView1");
                view.SelectedNode = maps(tree).Single(n => n.Text.StartsWith("Karwendel Nord"));
                Assert.Contains("Maßstab: 1:25000", find<Label>(tree, "info").Text);

                // Both handlers are armed before mStart is clicked. The question box is answered
                // Yes first, then a phone is picked, and the modal dialogs make PerformClick
                // return only after both have run.
                onDialog("Frage", f => click(f, "Yes"));
                onDialog("Handy auswählen", f =>
                {
                    find<ComboBox>(f, "mCombo_vendor").SelectedItem = "Nokia";
                    find<ComboBox>(f, "mCombo_Phone").SelectedIndex = 0;
                    find<Button>(f, "ok").PerformClick();
                });
                find<Button>(tree, "mStart").PerformClick();
                MobilePhoneSelection sel = Apemap.me().mMobilePhoneSelection;
                Assert.Equal("Nokia N95", sel.mPhone);
                Assert.StartsWith("Karwendel Nord@" + Path.Combine(mDir1, "karwendel25.gvg") + "@11.3@47.55@", (string)sel.mExport["map0"]);
                Assert.StartsWith("Karwendel@", (string)sel.mExport["map1"]);
                // map1 is the other Group=true map. Tirol has the same vendor but is outside the
                // group, so there is no map2.
                Assert.Null(sel.mExport["map2"]);
                // 2 is 50000 / 25000, the scale of map1 divided by the scale of map0.
                Assert.Equal("2", sel.mExport["scalefactor1"]);
                // The area is the selected map's box: top-left, then bottom-right, each written as
                // longitude@latitude.
                Assert.Equal("11.3@47.55@11.6@47.4", sel.mExport["area"]);
                close(tree);
            }
        }

        [Fact]
        public void VendorNodeOfGroupMapsExportsThemAll()
        {
            Properties.inst().setString("MapSearch", "Directories", mDir1);
            using (MapTree tree = open())
            {
                waitFor(() => maps(tree).Length == 2);
                // The parent of a map node is its vendor node, so the start acts on the vendor
                // rather than on a single map.
                find<TreeView>(tree, "treeView1").SelectedNode = maps(tree)[0].Parent;
                // The phone selection is shared application state. Clearing mExport stops a table
                // left over from an earlier test from satisfying the asserts.
                Apemap.me().mMobilePhoneSelection.mExport = null;
                onDialog("Handy auswählen", f =>
                {
                    find<ComboBox>(f, "mCombo_vendor").SelectedItem = "Android";
                    find<ComboBox>(f, "mCombo_Phone").SelectedIndex = 0;
                    find<Button>(f, "ok").PerformClick();
                });
                find<Button>(tree, "mStart").PerformClick();
                Hashtable export = Apemap.me().mMobilePhoneSelection.mExport;
                Assert.StartsWith("Karwendel Nord@", (string)export["map0"]);
                Assert.StartsWith("Karwendel@", (string)export["map1"]);
                close(tree);
            }
        }

        [Fact]
        public void SwissMapIsCopiedToTheCacheOnce()
        {
            // A .xol file in a swissmaps subfolder is listed only when the Swiss vendor flag is
            // passed to open.
            Directory.CreateDirectory(Path.Combine(mDir2, "swissmaps"));
            File.WriteAllText(Path.Combine(mDir2, "swissmaps", "engadin.xol"), "Name=Engadin\nScale=50000\nTopLeft=46.60,9.70\nBottomRight=46.40,10.10\n");
            Properties.inst().setString("MapSearch", "Directories", mDir2);
            int asked = 0;
            // The question asks to copy the map into the profile cache. The handler counts how
            // often it is shown.
            using (onDialog("Frage", f => { asked++; click(f, "Yes"); }))
            using (MapTree tree = open(MapTree.MapVendor_t.eMapVendorSwiss))
            {
                waitFor(() => maps(tree).Length == 1);
                MapEntry engadin = (MapEntry)maps(tree)[0].Tag;
                Assert.StartsWith(Path.Combine(mRoot, "profile", "cache"), engadin.getFullFileName());
                Assert.True(File.Exists(engadin.getFullFileName()));

                // The map is already in the cache, so a second search must not ask again, and
                // asked stays at 1.
                using (onDialog("Frage", f => { asked++; click(f, "Yes"); }))
                {
                    find<Button>(tree, "searchBtn").PerformClick();
                    waitFor(() => maps(tree).Length == 1);
                }
                Assert.Equal(1, asked);
                close(tree);
            }
        }

        [Fact]
        public void PlaceSearchMarksMapsAroundIt()
        {
            Properties.inst().setString("MapSearch", "Directories", mDir1 + "|" + mDir2);
            string data = Path.Combine(mRoot, "geo");
            Directory.CreateDirectory(data);
            // Tab-separated place data served by the local GeoServer: one place at 47.389, 11.265,
            // plus a country table.
            File.WriteAllText(Path.Combine(data, "AT.txt"), "1\tScharnitz\tScharnitz\t\t47.389\t11.265\tP\tPPL\tAT\t\t07\n");
            File.WriteAllText(Path.Combine(data, "countryInfo.txt"), "AT\tAUT\t040\tAU\tAustria\n");
            int port = J2meIoTests.freePort();
            using (new GeoServer.GeoServer(port, data))
            using (MapTree tree = open())
            {
                // Points the place search at the local server on the free port.
                FileAccessTests.SetAppSetting("GeonamesSearchUrl", "http://127.0.0.1:" + port + "/search?q=");
                waitFor(() => maps(tree).Length == 3);
                onDialog("Ort suchen", f =>
                {
                    find<TextBox>(f, "mName").Text = "Scharnitz";
                    find<Button>(f, "search").PerformClick();
                    find<Button>(f, "ok").PerformClick();
                });
                find<Button>(tree, "mLocSearch").PerformClick();
                Assert.StartsWith("Scharnitz", find<Label>(tree, "mLoc").Text);
                // The point 47.389, 11.265 lies only inside the 1:50000 box (47.30 to 47.60, 11.20
                // to 11.80). It is south of the 1:25000 map's 47.40 edge and east of Wetterstein's
                // 11.20 edge, so those two maps are red.
                Assert.Equal("Karwendel (1:50000)", maps(tree).Single(n => n.ForeColor == Color.Green).Text);
                Assert.Equal(2, maps(tree).Count(n => n.ForeColor == Color.Red));
                close(tree);
            }
        }
    }
}

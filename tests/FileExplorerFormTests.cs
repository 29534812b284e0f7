/*
 * Tests drive the file explorer form the way a user would, but reach its private controls through
 * reflection to select nodes, click buttons and call event handlers. Each test builds a phone
 * folder under the per-test temp root, opens a transfer form, acts on it, and then polls the file
 * system or tree until the result appears. The form works asynchronously, so every check waits
 * through MapTreeTests.waitFor, and each test calls settle before closing the form. The helpers
 * field, find and waitForNode depend on the private fields keeping the names used here.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using dradevex;
using dradevex.gui;
using zaltalin.Gui;
using Xunit;

namespace ralnoVan.Tests
{
    /// <summary>The file explorer screen as a user works it: both panes, copy each way, tree commands, drag and drop, track conversion.</summary>
    public partial class FileExplorerTests
    {
        /// <summary>
        /// GetField on the runtime type with NonPublic|Instance finds only fields declared on that
        /// type, not private fields of a base class. A misspelled or renamed field makes GetField
        /// return null, so GetValue throws NullReferenceException, and a wrong T throws
        /// InvalidCastException.
        /// </summary>
        private static T field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Searches depth-first: a node is checked before its children, and its siblings only after
        /// the whole subtree. With duplicate texts the first one in that order wins, and null comes
        /// back when nothing matches or the collection is empty.
        /// </summary>
        private static TreeNode find(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode n in nodes)
            {
                if (n.Text == text) return n;
                TreeNode sub = find(n.Nodes, text);
                if (sub != null) return sub;
            }
            return null;
        }

        /// <summary>
        /// Polls until a node with this text exists and then searches again to return it, because
        /// the tree may not have its nodes yet right after Show.
        /// </summary>
        private static TreeNode waitForNode(FileExplorerTree tree, string text)
        {
            TreeView view = field<TreeView>(tree, "treeView1");
            MapTreeTests.waitFor(() => find(view.Nodes, text) != null);
            return find(view.Nodes, text);
        }

        /// <summary>A phone as a wired drive: a folder with navbr/navbr.info, found through PhoneFolders.</summary>
        private string makePhone()
        {
            string navbr = Path.Combine(mRoot, "phone", "navbr");
            Directory.CreateDirectory(Path.Combine(navbr, "tracks"));
            // The info file holds the device id and platform as key=value lines, one per line.
            File.WriteAllText(Path.Combine(navbr, "navbr.info"), "deviceid=dev9\nmicroedition.platform=TestPhone\n");
            // The setting names the parent of navbr, not navbr itself; Dispose clears the setting
            // again after each test.
            FileAccessTests.SetAppSetting("PhoneFolders", Path.Combine(mRoot, "phone"));
            return navbr;
        }

        private static void click(FileExplorerForm form, string button)
        {
            // PerformClick does nothing on a button that cannot be selected, such as a disabled
            // one, so the wait that follows would time out.
            field<Button>(form, button).PerformClick();
        }

        [Fact]
        public void FileTransferFormCopiesBothWays()
        {
            string navbr = makePhone();
            // The local pane lists the application directory, so files written there show up as
            // its nodes.
            string pc = Properties.inst().getAppDirectory();
            File.WriteAllText(Path.Combine(pc, "a.txt"), "pc");
            File.WriteAllText(Path.Combine(navbr, "b.txt"), "phone");
            using (FileExplorerForm form = FileExplorerForm.CreateFileTransferForm())
            {
                form.Show();
                var local = field<FileExplorerTree>(form, "LocalFileExplorerTree");
                var remote = field<FileExplorerTree>(form, "RemoteFileExplorerTree");
                // A selected local node plus btn_right copies that file into navbr, and the wait
                // ends once a.txt exists there.
                field<TreeView>(local, "treeView1").SelectedNode = waitForNode(local, "a.txt");
                click(form, "btn_right");
                MapTreeTests.waitFor(() => File.Exists(Path.Combine(navbr, "a.txt")));
                field<TreeView>(remote, "treeView1").SelectedNode = waitForNode(remote, "b.txt");
                var picker = field<ApemapDriveComboEx>(form, "apemapDriveComboEx1");
                // With a wired phone found, the picker's state label is empty and its combo box
                // fits within the picker's client width.
                Assert.Equal("", field<Label>(picker, "mState").Text);
                Assert.True(field<ComboBox>(picker, "mCombo").Right <= picker.ClientSize.Width);
                Assert.Equal("Hersteller", field<Label>(field<MobilephoneGroupBox>(form, "mobilephoneGroupBox1"), "label_vendor").Text);
                // The top-left pixel of the left button's image must be fully opaque, with alpha
                // 255; the cast throws if Image is not a Bitmap.
                Assert.Equal(255, ((System.Drawing.Bitmap)field<Button>(form, "btn_left").Image).GetPixel(0, 0).A);
                click(form, "btn_left");
                MapTreeTests.waitFor(() => File.Exists(Path.Combine(pc, "b.txt")));
                // Checking the content proves that the phone's b.txt was copied, not a file of the
                // same name from somewhere else.
                Assert.Equal("phone", File.ReadAllText(Path.Combine(pc, "b.txt")));
                settle();
                form.Close();
            }
        }

        [Fact]
        public void TreeRenamesDeletesCreatesFolderAndSorts()
        {
            makePhone();
            string pc = Properties.inst().getAppDirectory();
            File.WriteAllText(Path.Combine(pc, "a.txt"), "a");
            File.WriteAllText(Path.Combine(pc, "z.txt"), "z");
            // Answers Yes to every message box so the delete confirmation does not block; the
            // handler is set back to null at the end of the test.
            Log.MessageBoxHandler = (info, title, buttons, icon) => DialogResult.Yes;
            using (FileExplorerForm form = FileExplorerForm.CreateFileTransferForm())
            {
                form.Show();
                var tree = field<FileExplorerTree>(form, "LocalFileExplorerTree");
                TreeView view = field<TreeView>(tree, "treeView1");
                // The label-edit handler is called directly with a NodeLabelEditEventArgs that
                // carries the new label, because a real in-place edit would need user input.
                MethodInfo afterEdit = typeof(FileExplorerTree).GetMethod("treeView1_AfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance);
                ContextMenuStrip menu = field<ContextMenuStrip>(tree, "contextMenuStrip1");

                TreeNode a = waitForNode(tree, "a.txt");
                afterEdit.Invoke(tree, new object[] { view, new NodeLabelEditEventArgs(a, "b.txt") });
                // The file is checked right after the call, so the rename on disk happens
                // synchronously inside the handler.
                Assert.True(File.Exists(Path.Combine(pc, "b.txt")));

                view.SelectedNode = waitForNode(tree, "z.txt");
                // Single throws if the menu has no item with this text, or more than one. The
                // delete must remove both the file and its node.
                menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Löschen").PerformClick();
                Assert.False(File.Exists(Path.Combine(pc, "z.txt")));
                Assert.Null(find(view.Nodes, "z.txt"));

                // The first root node is the application directory, so the new folder goes there;
                // the label edit that follows turns the default name into neu on disk.
                view.SelectedNode = view.Nodes[0];
                menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Verzeichnis erzeugen").PerformClick();
                TreeNode created = find(view.Nodes, "Neues Verzeichnis");
                afterEdit.Invoke(tree, new object[] { view, new NodeLabelEditEventArgs(created, "neu") });
                Assert.True(Directory.Exists(Path.Combine(pc, "neu")));

                // c.txt is written after the tree loaded, so it shows up only when choosing the
                // sort order refreshes the tree.
                File.WriteAllText(Path.Combine(pc, "c.txt"), "c");
                // An icon source that returns 0 for every entry lets the test check that refreshed
                // nodes take their image index from it.
                tree.IconSource = (fa, fe, state) => 0;
                ButtonCombo order = field<ButtonCombo>(tree, "orderButton");
                // The sort entry is a private nested menu item, created through Activator with the
                // owning combo, the sort value and false; clicking it applies name-descending
                // order.
                Type menuItem = typeof(ButtonCombo).GetNestedType("MyToolStripMenuItem", BindingFlags.NonPublic);
                ((ToolStripMenuItem)Activator.CreateInstance(menuItem, order, FileExplorerTree.SortNameDescending, false)).PerformClick();
                MapTreeTests.waitFor(() => find(view.Nodes, "c.txt") != null);
                Assert.Equal(0, find(view.Nodes, "c.txt").ImageIndex);
                // Only .txt children of the root are compared, which leaves out the neu folder.
                // After the rename and the delete, b.txt and c.txt remain, and descending order
                // puts c.txt first.
                string[] files = view.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).Where(n => n.EndsWith(".txt")).ToArray();
                Assert.Equal(new[] { "c.txt", "b.txt" }, files);
                settle();
                form.Close();
            }
            Log.MessageBoxHandler = null;
        }

        [Fact]
        public void DroppedFileIsCopiedToThePhone()
        {
            string navbr = makePhone();
            File.WriteAllText(Path.Combine(Properties.inst().getAppDirectory(), "a.txt"), "pc");
            using (FileExplorerForm form = FileExplorerForm.CreateFileTransferForm())
            {
                form.Show();
                var local = field<FileExplorerTree>(form, "LocalFileExplorerTree");
                var remote = field<FileExplorerTree>(form, "RemoteFileExplorerTree");
                TreeNode a = waitForNode(local, "a.txt");
                // Waiting for navbr.info makes sure the remote tree has loaded before the drop
                // targets it.
                waitForNode(remote, "navbr.info");
                // The drag payload is the private nested DragDropTransferItem, holding the source
                // tree and node. It is wrapped in a DataObject so the drop handler can read it
                // back by type.
                Type itemType = typeof(FileExplorerTree).GetNestedType("DragDropTransferItem", BindingFlags.NonPublic);
                object item = Activator.CreateInstance(itemType);
                itemType.GetProperty("Tree").SetValue(item, local);
                itemType.GetProperty("Node").SetValue(item, a);
                // Arguments are the data, key state 0, point (0,0), Copy as the allowed effect and
                // Copy as the chosen effect.
                var drop = new DragEventArgs(new DataObject(item), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
                // The drop handler is invoked on the remote tree with a null sender, and the copy
                // must land in navbr.
                typeof(FileExplorerTree).GetMethod("treeView1_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(remote, new object[] { null, drop });
                MapTreeTests.waitFor(() => File.Exists(Path.Combine(navbr, "a.txt")));
                settle();
                form.Close();
            }
        }

        [Fact]
        public void UnreadableFolderIsReported()
        {
            makePhone();
            string error = null;
            // Captures the message box text instead of showing it, and returns OK.
            Log.MessageBoxHandler = (info, title, buttons, icon) => { error = info; return DialogResult.OK; };
            // The track path lies in a folder that was never created; the form reports this
            // through the message box, and the message names the missing folder.
            using (FileExplorerForm form = FileExplorerForm.CreateTrackTransferForm(Path.Combine(mRoot, "gone", "walk.gpx")))
            {
                form.Show();
                MapTreeTests.waitFor(() => error != null);
                Assert.Contains("gone", error);
                settle();
                form.Close();
            }
            Log.MessageBoxHandler = null;
        }

        [Fact]
        public void OptionsComboReportsTheChosenOption()
        {
            object chosen = null;
            using (var tree = new FileExplorerTree())
            {
                // Arguments are the enabled flag, the callback and the option labels; selecting
                // index 1 calls the callback with the second label.
                tree.enableOptionsCombo(true, o => chosen = o, "als GPX speichern", "als TRK speichern");
                field<ComboBox>(tree, "optionsCombo").SelectedIndex = 1;
            }
            // chosen is checked after the tree is disposed, because setting SelectedIndex already
            // called the callback synchronously.
            Assert.Equal("als TRK speichern", chosen);
        }

        /// <summary>
        /// Loads the file as a Track and counts its points, leaving out those marked as starting a
        /// new segment.
        /// </summary>
        private static int pointCount(string file)
        {
            var track = new Track();
            track.load(file);
            return Enumerable.Range(0, track.getTrackPointCount()).Count(i => !track.getTrackPoint(i).isNewSegment());
        }

        [Fact]
        public void TrackTransferFormConvertsTracksBothWays()
        {
            string navbr = makePhone();
            string pc = Path.Combine(mRoot, "pc");
            Directory.CreateDirectory(pc);
            // The PC side gets a GPX track of one segment with two points.
            File.WriteAllText(Path.Combine(pc, "walk.gpx"), "<?xml version=\"1.0\"?><gpx version=\"1.1\" creator=\"t\"><trk><trkseg>"
                + "<trkpt lat=\"47.1\" lon=\"11.2\"><ele>600</ele></trkpt><trkpt lat=\"47.2\" lon=\"11.3\"><ele>700</ele></trkpt></trkseg></trk></gpx>");
            // The phone's tracks folder gets a KML LineString with two lon,lat,ele coordinate
            // triples.
            File.WriteAllText(Path.Combine(navbr, "tracks", "tour.kml"), "<?xml version=\"1.0\"?><kml xmlns=\"http://www.opengis.net/kml/2.2\"><Document><Placemark><LineString>"
                + "<coordinates>11.25,47.5,600 11.3,47.6,610</coordinates></LineString></Placemark></Document></kml>");
            using (FileExplorerForm form = FileExplorerForm.CreateTrackTransferForm(Path.Combine(pc, "walk.gpx")))
            {
                form.Show();
                TreeView local = field<TreeView>(field<FileExplorerTree>(form, "LocalFileExplorerTree"), "treeView1");
                // Opening the form on walk.gpx preselects that file in the local tree once the
                // tree has loaded, so the test waits for a selection.
                MapTreeTests.waitFor(() => local.SelectedNode != null);
                Assert.Equal("walk.gpx", local.SelectedNode.Text);
                // Copying to the phone converts the GPX into walk.trk inside tracks, and both
                // points must survive.
                click(form, "btn_right");
                MapTreeTests.waitFor(() => File.Exists(Path.Combine(navbr, "tracks", "walk.trk")));
                Assert.Equal(2, pointCount(Path.Combine(navbr, "tracks", "walk.trk")));
                var remote = field<FileExplorerTree>(form, "RemoteFileExplorerTree");
                field<TreeView>(remote, "treeView1").SelectedNode = waitForNode(remote, "tour.kml");
                // Copying back converts tour.kml into tour.gpx, placed in pc, the folder of the
                // opened track.
                click(form, "btn_left");
                MapTreeTests.waitFor(() => File.Exists(Path.Combine(pc, "tour.gpx")));
                Assert.Equal(2, pointCount(Path.Combine(pc, "tour.gpx")));
                settle();
                form.Close();
            }
        }
    }
}

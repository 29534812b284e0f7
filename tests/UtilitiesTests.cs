/*
 * Exercises a set of shared helpers one test at a time: command line parsing, INI storage over a
 * file or over the profile settings, ParameterHash and stream conversions, and the directory
 * scanner. It also covers the undoable command stack, images, drive lists, and a few forms and
 * owner-drawn controls. Several of these are singletons reached through me(), so the tests clear
 * or stop them when done. Each test gets its own temporary folder, which Dispose deletes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using dradevex;
using dradevex.gui;
using dradevex.util;
using Xunit;

namespace ralnoVan.Tests
{
    /// <summary>The 006 utilities (issue 10).</summary>
    public class UtilitiesTests : IDisposable
    {
        private readonly string mDir = Path.Combine(Path.GetTempPath(), "utilities-" + Guid.NewGuid().ToString("N"));

        public UtilitiesTests() { Directory.CreateDirectory(mDir); }

        public void Dispose() { Directory.Delete(mDir, true); }

        [Fact]
        public void CommandLineArgumentsParseCheckAndHelp()
        {
            CommandLineArguments args = new CommandLineArguments();
            // Each argument takes a long name, a short name, a type, a required flag and a help
            // text.
            args.Add(new CommandLineArgument("--folder", "-f", CommandLineArgument.eType.TYPE_STRING, true, "working folder"));
            args.Add(new CommandLineArgument("--count", "-n", CommandLineArgument.eType.TYPE_INTEGER, false, "how many"));
            // SetDefaultValue applies to the argument added just before it: --count defaults to 3
            // here, and --maxCount defaults to 5 further down.
            args.SetDefaultValue("3");
            args.Add(new CommandLineArgument("--verbose", "-v", CommandLineArgument.eType.TYPE_BOOL, false, "talk"));

            // '-F' still matches '-f', so short names are matched regardless of case. Values that
            // are not options, here x.gpx, are returned.
            string[] rest = args.Parse(new[] { "-F", "/tmp/a", "-v", "x.gpx" });
            args.Check();
            Assert.Equal(new[] { "x.gpx" }, rest);
            Assert.Equal("/tmp/a", args.GetParamStr("--folder"));
            // A parameter can be read by either of its names. -n was not given, so its default of
            // 3 comes back.
            Assert.Equal(3, args.GetParamInt("-n"));
            Assert.True(args.GetParamBool("--verbose"));
            CommandLineArguments none = new CommandLineArguments();
            none.Add(new CommandLineArgument("--folder", "-f", CommandLineArgument.eType.TYPE_STRING, true, ""));
            none.Parse(new string[0]);
            // Check throws when a required argument was not supplied.
            Assert.Throws<Exception>(() => none.Check());

            // The help text goes to Console.Out. It is captured by swapping the writer, which is
            // restored in finally even if the call throws.
            TextWriter old = Console.Out;
            StringWriter help = new StringWriter();
            Console.SetOut(help);
            try { args.ShowOptionsHelp(); } finally { Console.SetOut(old); }
            Assert.Contains("-f, --folder", help.ToString());
            Assert.Contains("...required, working folder", help.ToString());
            args.Add(new CommandLineArgument("--maxCount", "-m", CommandLineArgument.eType.TYPE_INTEGER, false, ""));
            args.SetDefaultValue("5");
            Assert.Equal(5, args.GetParamInt("--maxCount"));
        }

        private static void writeAndReadBack(IniFile ini)
        {
            // Each typed write is read back by its matching read method. The same routine runs
            // against a file and against Properties.
            ini.IniWriteValueInt("win", "count", 7);
            ini.IniWriteValue("win", "visible", "true");
            ini.IniWriteValuePoint("win", "pos", new Point(3, -4));
            ini.IniWriteValueSize("win", "size", new Size(640, 480));
            ini.IniWriteValueRectangle("win", "rect", new Rectangle(1, 2, 30, 40));
            ini.IniWriteValue("win", "font", "(name=Arial,size=10,bold=true)");
            ini.IniWriteValue("win", "color", "(red=10,green=20,blue=30)");
            // A list is stored together with a count key named from the prefix, which is
            // filecount=2 in the file.
            ini.IniWriteValues("recent", "file", new ArrayList { "a.gpx", "b.kml" });

            Assert.Equal(7, ini.IniReadValueInt("win", "count"));
            // A missing key returns the given default, here 5.
            Assert.Equal(5, ini.IniReadValueInt("win", "missing", 5));
            Assert.True(bool.Parse(ini.IniReadValue("win", "visible")));
            Assert.Equal(new Point(3, -4), ini.IniReadValuePoint("win", "pos"));
            Assert.Equal(new Size(640, 480), ini.IniReadValueSize("win", "size"));
            Assert.Equal(new Rectangle(1, 2, 30, 40), ini.IniReadValueRectangle("win", "rect"));
            Font f = ini.IniReadValueFont("win", "font", "");
            Assert.Equal(10, f.Size);
            Assert.True(f.Bold);
            // The stored colour text has no alpha, and the colour comes back opaque with alpha
            // 255.
            Assert.Equal(Color.FromArgb(255, 10, 20, 30), ini.IniReadValueColor("win", "color", ""));
            ArrayList files = new ArrayList();
            ini.IniReadValues("recent", "file", files);
            Assert.Equal(new ArrayList { "a.gpx", "b.kml" }, files);
        }

        [Fact]
        public void IniFileTypedValuesInFileAndValueSource()
        {
            string file = Path.Combine(mDir, "test.ini");
            writeAndReadBack(new IniFile(file));
            string[] lines = File.ReadAllLines(file);
            Assert.Equal("[win]", lines[0]);
            Assert.Contains("pos=(X=3,Y=-4)", lines);
            Assert.Contains("filecount=2", lines);
            // A section that does not exist yields the default value.
            Assert.Equal("dflt", new IniFile(file).IniReadValue("nosection", "x", "dflt"));

            // Here createInstance takes a bare name. The profile directory it creates is found
            // through getAppDirectory and removed in finally.
            Properties props = Properties.createInstance("ralnoVanTests-" + Guid.NewGuid().ToString("N"));
            try
            {
                writeAndReadBack(new IniFile(props));
                Assert.Equal("(Width=640,Height=480)", props.getString("win", "size"));
            }
            finally { Directory.Delete(props.getAppDirectory(), true); }
        }

        [Fact]
        public void ParameterHashConversionsAndStreams()
        {
            // Entries are separated by ';' and surrounding spaces are dropped. A quoted entry
            // keeps its inner space.
            ParameterHash h = new ParameterHash("\"name=Heli Heli\"; n=42;on=true;x=1.5;");
            Assert.Equal("Heli Heli", h.GetString("name"));
            Assert.Equal(42, h.GetInteger("n"));
            Assert.True(h.GetBool("on"));
            Assert.Equal(1.5, h.GetDouble("x", 0));
            Assert.Equal("-", h.GetString("missing", "-"));
            string file = Path.Combine(mDir, "p.txt");
            h.ToFile(file);
            ParameterHash back = new ParameterHash();
            back.FromFile(file);
            Assert.Equal(42, back.GetInteger("n"));
            // hex2byte skips the space in "0a ff10" and reads three bytes. byte2hex writes them
            // back in upper case, joined by '-'.
            Assert.Equal("0A-FF-10", ParameterHash.byte2hex(ParameterHash.hex2byte("0a ff10"), 1));

            Assert.Equal("2.25", ConvertEx.ToString(2.25));
            Assert.Equal(2.25, ConvertEx.ToDouble("2.25"));
            // java2net reads milliseconds since the 1970 epoch, and 86401000 ms is one day and one
            // second.
            Assert.Equal(new DateTime(1970, 1, 2, 0, 0, 1), ConvertEx.java2net(86401000L));

            MemoryStream ms = new MemoryStream();
            DataStreamHelper.writeInt(ms, -2);
            DataStreamHelper.writeUTF(ms, "Grüße");
            // writeInt is big-endian, so -2 becomes FF FF FF FE. writeUTF writes a two-byte length
            // first; it is 7 because ü and ß take two bytes each in the five-character string.
            Assert.Equal(new byte[] { 0xff, 0xff, 0xff, 0xfe, 0, 7 }, ms.ToArray().Take(6).ToArray());
            ms.Position = 0;
            Assert.Equal(-2, DataStreamHelper.readInt(ms));
            Assert.Equal("Grüße", DataStreamHelper.readUTF(ms));
        }

        [Fact]
        public void DirectoryScannerReportsEachNewFileOnce()
        {
            List<string> found = new List<string>();
            File.WriteAllText(Path.Combine(mDir, "a.gpx"), "a");
            // a.gpx exists before start and must still be reported. The lock guards found against
            // the scanner's thread.
            DirectoryScanner.me().addEntry(new DirectoryScannerEntry(mDir, "*.gpx", f => { lock (found) found.Add(f.Name); return true; }, true));
            // a missing folder is reported (to no one here) and dropped, the scan goes on
            DirectoryScanner.me().addEntry(new DirectoryScannerEntry(Path.Combine(mDir, "fehlt"), "*.gpx", f => true, true));
            DirectoryScanner.me().start();
            try
            {
                // Waits one second for the first scans, then adds one matching file and one
                // non-matching file, then waits another second.
                Thread.Sleep(1000);
                File.WriteAllText(Path.Combine(mDir, "b.gpx"), "b");
                File.WriteAllText(Path.Combine(mDir, "c.txt"), "c");
                Thread.Sleep(1000);
            }
            finally { DirectoryScanner.me().stop(); }
            // The result a.gpx then b.gpx, with no repeats and no c.txt, shows each matching file
            // is reported once across the repeated scans.
            lock (found) Assert.Equal(new[] { "a.gpx", "b.gpx" }, found);
        }

        /// <summary>
        /// When inverse is true, the constructor sets mInverseCommand to the matching
        /// RemoveCommand, which the stack uses to undo an add.
        /// </summary>
        private class AddCommand : CGuiCommand
        {
            private readonly List<int> mList;
            private readonly int mValue;
            public AddCommand(List<int> list, int value, bool inverse = true)
            {
                mList = list; mValue = value;
                if (inverse) mInverseCommand = new RemoveCommand(list, value);
            }
            public override void execute() { mList.Add(mValue); }
            public override string getDescription() { return "add " + mValue; }
        }

        private class RemoveCommand : CGuiCommand
        {
            private readonly List<int> mList;
            private readonly int mValue;
            public RemoveCommand(List<int> list, int value) { mList = list; mValue = value; }
            public override void execute() { mList.Remove(mValue); }
            public override string getDescription() { return "remove " + mValue; }
        }

        [Fact]
        public void GuiCommandStackUndoRedoAndTransaction()
        {
            List<int> list = new List<int>();
            CGuiCommandStack st = CGuiCommandStack.me();
            // The stack is a singleton, so clearing it first and last keeps commands from other
            // tests out.
            st.clear();
            st.execute(new AddCommand(list, 1));
            Assert.Equal("add 1", st.getUndoDescription());
            st.undo();
            Assert.Empty(list);
            Assert.Equal("add 1", st.getRedoDescription());
            st.redo();
            Assert.Equal(new[] { 1 }, list);

            st.beginTransaction();
            st.execute(new AddCommand(list, 2));
            st.execute(new AddCommand(list, 3));
            // cancelTransaction takes back the commands executed since beginTransaction, so 2 and
            // 3 are removed again while 1 stays.
            st.cancelTransaction();
            Assert.Equal(new[] { 1 }, list);
            Assert.False(st.isInTransaction());
            st.clear();
        }

        [Fact]
        public void ImageManagerImagesIconsAndGrey()
        {
            Assert.True(File.Exists(ImageManager.getImageFolder("logo.png")), ImageManager.getImageFolder("logo.png"));
            ImageManager im = ImageManager.me();
            Image logo = im.GetImage("logo.png");
            Assert.Equal(16, logo.Width);
            Bitmap t = im.GetTransparentBitmap("logo.png");
            Assert.Equal(0, t.GetPixel(5, 5).A);
            Bitmap coloured = new Bitmap(1, 1);
            coloured.SetPixel(0, 0, Color.FromArgb(200, 100, 50));
            // 200, 100 and 50 become 116 in each channel, which is the truncated average of 350 /
            // 3.
            Assert.Equal(Color.FromArgb(255, 116, 116, 116), ((Bitmap)im.getGrayImage(coloured)).GetPixel(0, 0));
            Icon tray = im.GetIcon("logo.png");
            Assert.Equal(16, tray.ToBitmap().Width);
            // GetIcon caches icons by name, so the same Icon object comes back.
            Assert.Same(tray, im.GetIcon("logo.png"));
            Assert.Equal(16, im.GetIcon("apemap.ico").Width);
        }

        [Fact]
        public void LogicalDrivesByType()
        {
            string root = Path.GetPathRoot(Path.GetTempPath());
            Assert.Equal(LogicalDriveManagement.DriveType.DRIVE_FIXED, LogicalDriveManagement.GetDriveType(root));
            string all = LogicalDriveManagement.getDriveLetters();
            string removable = LogicalDriveManagement.getDriveLetters(LogicalDriveManagement.DriveType.Removable, LogicalDriveManagement.DriveType.CD, false);
            foreach (char d in removable)
            {
                Assert.Contains(d, all);
                Assert.Contains(LogicalDriveManagement.getDriveType(d), new[] { LogicalDriveManagement.DriveType.Removable, LogicalDriveManagement.DriveType.CD });
            }
            // A root of three characters is a drive root such as "C:\". Its letter, in upper case,
            // must be among the fixed drives.
            if (root.Length == 3) Assert.Contains(char.ToUpper(root[0]), LogicalDriveManagement.getDriveLetters(LogicalDriveManagement.DriveType.DRIVE_FIXED, true));
        }

        [Fact]
        public void ScreensLogoFormMultiChoiceProgressDlg()
        {
            Bitmap logo = new Bitmap(40, 80);
            using (LogoForm lf = new LogoForm(logo, LogoForm.eAlign.TOP))
            {
                // LogoForm's ClientSize is the area below the logo. Setting 400×300 gives the form
                // a client height of 300 + 80 logo pixels = 380. Added controls land in a
                // container placed at top 80.
                lf.ClientSize = new Size(400, 300);
                Button b = new Button();
                lf.Controls.Add(b);
                lf.Show();
                Assert.Equal(new Size(400, 300), lf.ClientSize);
                Assert.Equal(380, ((Form)lf).ClientSize.Height);
                Assert.Equal(80, b.Parent.Top);
            }

            // getSelectedIndex shows a modal dialog and blocks, so the timer is started first and
            // answers the dialog from inside its message loop. Ok stays disabled until an entry is
            // selected; then index 1 is picked.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                MultiChoice mc = Application.OpenForms.OfType<MultiChoice>().FirstOrDefault();
                if (mc == null) return;
                timer.Stop();
                ListBox list = mc.Controls.OfType<ListBox>().First();
                Button ok = mc.Controls.OfType<Button>().First(x => x.Text == "Ok");
                Assert.False(ok.Enabled);
                list.SelectedIndex = 1;
                ok.PerformClick();
            };
            timer.Start();
            Assert.Equal(1, MultiChoice.getSelectedIndex("Profil", new[] { "a", "b", "c" }));
            timer.Dispose();

            using (dradevex.gui.ProgressDlg dlg = new dradevex.gui.ProgressDlg(logo))
            {
                IProgressDlg p = dlg;
                // The calls go through IProgressDlg. setProgress(3, 10) puts 3 on the bar, and the
                // first label must fit inside the client width.
                p.show();
                p.setTitel("Laden");
                p.setText1("Datei 1");
                p.setProgress(3, 10);
                Assert.Equal("Laden", dlg.Text);
                Assert.Equal("Datei 1", dlg.Controls.OfType<Label>().First().Text);
                Assert.Equal(3, dlg.Controls.OfType<ProgressBar>().First().Value);
                Assert.True(dlg.Controls.OfType<Label>().First().Right <= dlg.ClientSize.Width);
                p.hide();
            }
        }

        private class DrawnItem : WpmMenuItem
        {
            public DrawnItem() : base("Beenden", null, SystemIcons.Application) { }
            /// <summary>
            /// OnDrawItem and OnPaintBackground are protected, so these subclasses expose them for
            /// drawing into a bitmap.
            /// </summary>
            public void draw(Graphics g, Rectangle r, DrawItemState s) { OnDrawItem(new DrawItemEventArgs(g, SystemFonts.MenuFont, r, 0, s)); }
        }

        private class DrawnPanel : RoundPanel
        {
            public DrawnPanel() : base(new TextBox()) { }
            public void draw(Graphics g) { OnPaintBackground(new PaintEventArgs(g, ClientRectangle)); }
        }

        [Fact]
        public void RoundPanelAndMenuItemDrawn()
        {
            using (Form f = new Form { ClientSize = new Size(200, 150), BackColor = Color.White })
            {
                DrawnPanel panel = new DrawnPanel { Text = "Titel", Size = new Size(180, 120), BackColor = Color.White };
                f.Controls.Add(panel);
                f.Show();
                Bitmap bmp = new Bitmap(180, 120);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    panel.draw(g);
                }
                // When the background is painted into a white 180×120 bitmap, a black line appears
                // near the top edge and the interior stays white.
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(90, 3).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(90, 80).ToArgb());
            }

            Bitmap menu = new Bitmap(120, 18);
            using (Graphics g = Graphics.FromImage(menu))
                new DrawnItem().draw(g, new Rectangle(0, 0, 120, 18), DrawItemState.None);
            Assert.Equal(Color.White.ToArgb(), menu.GetPixel(118, 1).ToArgb());
            // Near the right edge the item leaves the white background untouched, while at x = 19
            // something is drawn.
            Assert.NotEqual(Color.White.ToArgb(), menu.GetPixel(19, 1).ToArgb());
        }
    }
}

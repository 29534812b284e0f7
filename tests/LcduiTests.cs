/*
 * Exercises the LCDUI-style screen classes (forms, lists, alerts, choice groups, custom items,
 * tickers) as they are rendered into Windows Forms controls, by driving those controls directly
 * and checking what reaches the listeners. The test class is its own CommandListener and
 * ItemStateListener, so each callback appends a line to `heard`, and tests compare that log with
 * the expected order. Modal dialogs are handled by WhileModal, which polls for the newest modal
 * form on a timer and runs an action on it while the blocking show call waits. Tests that make a
 * screen current on the shared Display reset it to null in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using javax.microedition.lcdui;
using javax.microedition.lcdui.impl;
using valderen.animation;
using valderen.microedition.lcdui;
using Xunit;
using LForm = javax.microedition.lcdui.Form;
using Sprite = javax.microedition.lcdui.game.Sprite;

namespace ralnoVan.Tests
{
    public class LcduiTests : CommandListener, ItemStateListener
    {
        /// <summary>
        /// Log of listener callbacks in arrival order; xunit builds a new instance of the class for
        /// each test, so each test starts with an empty log.
        /// </summary>
        readonly List<string> heard = new List<string>();
        public void commandAction(Command c, Displayable d) { heard.Add("cmd " + c.getLabel()); }
        /// <summary>
        /// Only the item's runtime type name is logged, so assertions can check which kind of item
        /// changed without holding references to it.
        /// </summary>
        public void itemStateChanged(Item i) { heard.Add("state " + i.GetType().Name); }

        // Runs 'act' on a timer while a modal form is open, then returns what 'show' returned.
        internal static T WhileModal<T>(Func<T> show, Action<System.Windows.Forms.Form> act)
        {
            // A Windows Forms timer ticks on the UI thread through the message loop that the modal
            // show call pumps, which is what lets the action reach the dialog while show() is
            // still blocking.
            var t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                // LastOrDefault takes the most recently opened modal form; on ticks before the
                // dialog appears nothing is found and the tick returns, so polling continues every
                // 100 ms.
                var f = Application.OpenForms.Cast<System.Windows.Forms.Form>().LastOrDefault(x => x.Modal);
                if (f == null) return;
                // Stopping before act means the action runs once, even if act pumps messages
                // itself or the dialog stays open.
                t.Stop();
                act(f);
            };
            t.Start();
            // Disposing in finally stops the timer even when show throws or no modal form ever
            // appeared, so it cannot fire into a later test.
            try { return show(); } finally { t.Dispose(); }
        }

        /// <summary>
        /// Depth-first walk that yields each child followed by its descendants; the root control
        /// itself is not part of the result.
        /// </summary>
        internal static IEnumerable<Control> All(Control c) =>
            c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>
        /// Single throws when there is no button with the label or more than one, so each use also
        /// checks that the command produced exactly one button.
        /// </summary>
        static Button CommandButton(Displayable d, string label) =>
            All(d.Control).OfType<Button>().Single(b => b.Text == label);

        /// <summary>
        /// Invokes the protected OnMouseDown through reflection, so the control's mouse-down
        /// handling runs without a real pointer or a visible window; the event is a single left
        /// click at (1,1) with wheel delta 0.
        /// </summary>
        static void Click(Control c) =>
            typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });

        static Image BlueImage()
        {
            // Fixed name in the temp folder; each call overwrites the same file and then loads it
            // through the Image API.
            var file = Path.Combine(Path.GetTempPath(), "lcdui-blue.png");
            // The bitmap is disposed right after saving; only the file on disk is passed on to
            // createImage.
            using (var bmp = new System.Drawing.Bitmap(8, 6)) bmp.Save(file);
            return Image.createImage(file);
        }

        [Fact]
        public void AmMessageBoxShowsTextAndClosesWithOk()
        {
            string text = null;
            // The text uses "\n" line breaks, and the assertion below expects the dialog's text
            // box to hold them as "\r\n".
            var result = WhileModal(() => AmMessageBox.Show("ape@map Heli\n\nVersion: 1.00"), f =>
            {
                text = All(f).OfType<TextBox>().Single().Text;
                // Filtering on Visible keeps Single from also matching a hidden button with the
                // same text.
                All(f).OfType<Button>().Single(b => b.Visible && b.Text == "Ok").PerformClick();
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("ape@map Heli\r\n\r\nVersion: 1.00", text);
        }

        [Fact]
        public void FormItemsReachTheirListeners()
        {
            var form = new LForm("Form");
            var text = new TextField("Text", "a", 20, TextField.ANY);
            var exclusive = new ChoiceGroup("Excl", ChoiceGroup.EXCLUSIVE, new[] { "Option A" }, null);
            // append returns the new item's index, counting from 0 in append order.
            Assert.Equal(0, form.append(new StringItem("Name", "Value")));
            Assert.Equal(1, form.append(text));
            form.append(exclusive);
            form.append(new ChoiceGroup("Multi", ChoiceGroup.MULTIPLE, new[] { "Option M" }, null));
            form.append(new Gauge("Gauge", false, 10, 4));
            form.append(new ImageItem("img", BlueImage(), 0, null));
            form.append(new Spacer(10, 10));
            form.addCommand(new Command("OK", Command.OK, 1));
            form.setCommandListener(this);
            form.setItemStateListener(this);
            // Every test here uses the display obtained with a null argument, so they all share
            // one current screen.
            var display = Display.getDisplay(null);
            display.setCurrent(form);
            try
            {
                // An EXCLUSIVE group holding one choice is expected to render as a single CheckBox
                // whose text is that choice.
                var box = (CheckBox)exclusive.Control;
                Assert.Equal("Option A", box.Text);
                // Items are stacked vertically in append order, so the group appended after the
                // text field must start below it.
                Assert.True(box.Top > text.Control.Bottom, "the choice sits below the text field, not over the form");
                // Checking the box must reach itemStateChanged before the text change below; the
                // expected log depends on these two steps running in this order.
                box.Checked = true;
                text.setString("b");
                CommandButton(form, "OK").PerformClick();
                // The command callback comes last, after both item-state callbacks, so the log
                // holds exactly three entries.
                Assert.Equal(new[] { "state ChoiceGroup", "state TextField", "cmd OK" }, heard);
                // The checkbox toggle also updated the group's own selection state, not just the
                // control.
                Assert.True(exclusive.isSelected(0));
            }
            finally { display.setCurrent(null); }
        }

        [Fact]
        public void PopupChoiceGroupAppendReturnsTheIndex()
        {
            var popup = new ChoiceGroup("Popup", ChoiceGroup.POPUP, new[] { "A" }, null);
            // On a POPUP group the returned index of the added "B" is 1, after the initial "A".
            var index = popup.append("B", null);
            popup.setSelectedIndex(index, true);
            Assert.Equal("B", popup.getString(index));
            Assert.True(popup.isSelected(1));
            // A MULTIPLE group built without items returns 0 for its first append.
            Assert.Equal(0, new ChoiceGroup("Check", ChoiceGroup.MULTIPLE).append("C", null));
        }

        [Fact]
        public void CommandWithoutListenerIsIgnored()
        {
            var form = new LForm("No listener");
            form.addCommand(new Command("OK", Command.OK, 1));
            // No listener was ever set; the test passes as long as this click completes without an
            // exception.
            CommandButton(form, "OK").PerformClick();
        }

        [Fact]
        public void ListSelectsByKeysAndMouseAndSendsItsSelectCommand()
        {
            var list = new javax.microedition.lcdui.List("List", javax.microedition.lcdui.List.IMPLICIT);
            Assert.Equal(0, list.append("First", null));
            Assert.Equal(1, list.append("Second", BlueImage()));
            Assert.Equal(2, list.append(new ListItem("Third", null, "with description")));
            list.setSelectCommand(javax.microedition.lcdui.List.SELECT_COMMAND);
            list.setCommandListener(this);
            var display = Display.getDisplay(null);
            display.setCurrent(list);
            try
            {
                // CmdKeyPressed returns true when the key moved the selection; Down moves from row
                // 0 to row 1.
                Assert.True(list.Panel.CmdKeyPressed(Keys.Down));
                Assert.Equal(1, list.getSelectedIndex());
                // The container's control order matches the row order, so clicking control 2
                // selects "Third".
                Click(list.Panel.Container.Controls[2]);
                Assert.Equal(2, list.getSelectedIndex());
                // An IMPLICIT list keeps a single selection, so choosing row 2 clears row 1.
                Assert.False(list.isSelected(1));
                Click(list.Panel.Container.Controls[0]);
                Assert.Equal(0, list.getSelectedIndex());
                // Return fires the select command set above; its label is expected to be
                // "Auswahl", which is what the log shows.
                Assert.True(list.Panel.CmdKeyPressed(Keys.Return));
                Assert.Equal(new[] { "cmd Auswahl" }, heard);
            }
            finally { display.setCurrent(null); }
            // This empty list is never made current, so key handling is checked without a shown
            // window.
            var empty = new javax.microedition.lcdui.List("Empty", javax.microedition.lcdui.List.IMPLICIT);
            // With no rows neither Down nor Up can move a selection, so both report false.
            Assert.False(empty.Panel.CmdKeyPressed(Keys.Down));
            Assert.False(empty.Panel.CmdKeyPressed(Keys.Up));
        }

        [Fact]
        public void MultipleListTogglesEachRow()
        {
            var list = new javax.microedition.lcdui.List("Multi", javax.microedition.lcdui.List.MULTIPLE);
            list.append("A", null);
            list.append("B", null);
            list.append("C", null);
            // The flags expected below show row 0 ending unselected after its click and row 2
            // ending selected, so a click flips a row's state and row 0 starts out selected.
            Click(list.Panel.Container.Controls[0]);
            Click(list.Panel.Container.Controls[2]);
            var flags = new bool[3];
            // getSelectedFlags fills the array and returns how many rows are selected: one after
            // the clicks, two after setSelectedFlags.
            Assert.Equal(1, list.getSelectedFlags(flags));
            Assert.Equal(new[] { false, false, true }, flags);
            list.setSelectedFlags(new[] { true, true, false });
            Assert.Equal(2, list.getSelectedFlags(flags));
            Assert.Equal(new[] { true, true, false }, flags);
        }

        [Fact]
        public void AlertIsModalAndReportsTheChosenCommand()
        {
            var alert = new Alert("Alert", "Something happened", null, AlertType.INFO);
            alert.addCommand(new Command("Yes", Command.OK, 1));
            alert.addCommand(new Command("No", Command.CANCEL, 1));
            alert.setCommandListener(this);
            string text = null;
            // Making an Alert current opens a modal dialog and blocks, so it runs inside
            // WhileModal; returning 0 only satisfies Func<T>.
            WhileModal(() => { Display.getDisplay(null).setCurrent(alert); return 0; }, f =>
            {
                // The dialog title carries the alert title and its text box the alert message; the
                // two are joined for a single assertion.
                text = f.Text + ": " + All(f).OfType<TextBox>().Single().Text;
                All(f).OfType<Button>().Single(b => b.Visible && b.Text == "No").PerformClick();
            });
            Assert.Equal("Alert: Something happened", text);
            Assert.Equal(new[] { "cmd No" }, heard);
            // After a command on an alert shown with setCurrent(alert) alone, the display is left
            // without a current screen.
            Assert.Null(Display.getDisplay(null).getCurrent());

            var next = new LForm("Next");
            // The two-argument setCurrent names the screen that becomes current once the alert is
            // closed.
            WhileModal(() => { Display.getDisplay(null).setCurrent(alert, next); return 0; },
                f => All(f).OfType<Button>().Single(b => b.Visible && b.Text == "Yes").PerformClick());
            try { Assert.Same(next, Display.getDisplay(null).getCurrent()); }
            finally { Display.getDisplay(null).setCurrent(null); }
        }

        [Fact]
        public void ShownWindowsLeaveTheCurrentScreenAlone()
        {
            var display = Display.getDisplay(null);
            var current = new LForm("Current");
            var shown = new LForm("Shown");
            display.setCurrent(current);
            // show opens a separate window for `shown` while `current` stays the current screen.
            display.show(shown);
            var shownWindow = shown.Control.FindForm();
            try
            {
                var height = shownWindow.ClientSize.Height;
                // Changed after a height change makes the current window resize its client area to
                // the new height; the other window must keep its size.
                current.Control.Height += 50;
                current.Changed();
                Assert.Equal(current.Control.Height, current.Control.FindForm().ClientSize.Height);
                Assert.Equal(height, shownWindow.ClientSize.Height);

                // Closing the shown window must not change which screen is current.
                shownWindow.Close();
                Assert.Same(current, display.getCurrent());
                display.show(shown);
                shownWindow = shown.Control.FindForm();
                var currentWindow = current.Control.FindForm();
                // Replacing the current screen closes the old current screen's window, while a
                // window opened with show stays open until it is closed.
                display.setCurrent(new LForm("Next"));
                Assert.False(currentWindow.Visible, "the old current screen's window is closed");
                Assert.True(shownWindow.Visible, "the shown window stays open");
            }
            finally { shownWindow.Close(); display.setCurrent(null); }
        }

        /// <summary>
        /// Custom item that draws a line with the initial color, a blue square from (10,10) to
        /// (30,30), and the same string at three vertical anchors.
        /// </summary>
        class Painted : CustomItem
        {
            public Painted() : base("painted") { }
            public override void paint(Graphics g, int w, int h)
            {
                g.drawLine(0, 0, w, 0);
                g.setColor(0x0000FF);
                g.fillRect(10, 10, 20, 20);
                g.setColor(0x000000);
                g.drawString("lcdui", 40, 10, Graphics.TOP | Graphics.LEFT);
                // With BASELINE and BOTTOM anchors at y=30 the text lies above y=30; darkIn below
                // checks both strings against that line.
                g.drawString("lcdui", 120, 30, Graphics.BASELINE | Graphics.LEFT);
                g.drawString("lcdui", 200, 30, Graphics.BOTTOM | Graphics.LEFT);
            }
            /// <summary>
            /// The test reads pixels up to x=259 and y=39, so it relies on the item's control being
            /// at least 260 wide and 40 high.
            /// </summary>
            public override int getMinContentWidth() { return 100; }
            public override int getMinContentHeight() { return 40; }
            public override int getPrefContentWidth(int h) { return 100; }
            public override int getPrefContentHeight(int w) { return 40; }
        }

        [Fact]
        public void TickerShowsOnTheScreenAndAnItemPaintsWithGraphics()
        {
            var form = new LForm("Ticker");
            var item = new Painted();
            form.append(item);
            var display = Display.getDisplay(null);
            display.setCurrent(form);
            try
            {
                // The ticker text appears in the ActivityIndicatorView singleton, which is
                // attached later; the loop pumps messages for up to five seconds until it has a
                // parent.
                form.setTicker(new Ticker("Aktualisieren..."));
                var until = DateTime.Now.AddSeconds(5);
                while (ActivityIndicatorView.me().Parent == null && DateTime.Now < until) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                Assert.Contains("Aktualisieren...", All(ActivityIndicatorView.me()).Select(c => c.Text));
                Assert.True(ActivityIndicatorView.me().IsShown());

                // The bitmap takes the item control's own size, so pixel coordinates match the
                // paint coordinates.
                using (var bmp = new System.Drawing.Bitmap(item.Control.Width, item.Control.Height))
                {
                    item.Control.DrawToBitmap(bmp, new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height));
                    // The line along y=0 is drawn before any setColor, and the test expects that
                    // initial color to come out red.
                    Assert.Equal(System.Drawing.Color.Red.ToArgb(), bmp.GetPixel(5, 0).ToArgb());
                    // (20,20) lies inside the filled square, so it must be blue.
                    Assert.Equal(System.Drawing.Color.Blue.ToArgb(), bmp.GetPixel(20, 20).ToArgb());
                    // Counts dark pixels (red and blue below 100) in x 40..79 and y 10..29, where
                    // the TOP|LEFT string at (40,10) lies; more than 10 means text was drawn.
                    var dark = Enumerable.Range(40, 40).SelectMany(x => Enumerable.Range(10, 20).Select(y => bmp.GetPixel(x, y))).Count(p => p.R < 100 && p.B < 100);
                    Assert.True(dark > 10, "the string is drawn");
                    // darkIn(x, top, bottom) counts dark pixels in a band 60 pixels wide starting
                    // at x, over rows top to bottom-1.
                    Func<int, int, int, int> darkIn = (x, top, bottom) => Enumerable.Range(x, 60).SelectMany(px => Enumerable.Range(top, bottom - top).Select(y => bmp.GetPixel(px, y))).Count(p => p.R < 100 && p.B < 100);
                    Assert.True(darkIn(120, 0, 32) > 10 && darkIn(200, 0, 32) > 10, "strings anchored at their baseline or bottom are drawn above y=30");
                    // Rows 33 to 39 must hold no dark pixels in either band, so no part of the
                    // baseline- or bottom-anchored strings falls below y=33.
                    Assert.Equal(0, darkIn(120, 33, 40) + darkIn(200, 33, 40));
                }
            }
            finally { form.setTicker(null); display.setCurrent(null); }
            // setTicker(null) in the finally block takes the indicator away again.
            Assert.False(ActivityIndicatorView.me().IsShown());
        }

        /// <summary>
        /// SimpleButton subclass that counts its onClick calls.
        /// </summary>
        class Pressed : SimpleButton
        {
            public int Clicks;
            public Pressed() : base("Press") { }
            public override void onClick() { Clicks++; }
        }

        [Fact]
        public void WidgetsWorkInsideAForm()
        {
            var form = new LForm("Widgets");
            var grouped = new StringItem("G1", "one");
            var button = new ButtonItem("Grouped");
            // The grouper receives the string item and the button wrapped in GrouperItems and
            // appends them to the form itself.
            new HorizontalGrouperBase(new[] { new GrouperItem(grouped), new GrouperItem(button, 2) }).appendToForm(form);
            var pressed = new Pressed();
            form.append(pressed);
            var choice = new pelvabex.statistic.gui.MultiLineChoice(new[] { "Line" }, new[] { true }, null);
            form.append(choice);
            // CommandDeleteItem is added like any command and shows up as a command button
            // labelled "Delete".
            form.addCommand(new CommandDeleteItem("Delete"));
            form.setCommandListener(this);
            var display = Display.getDisplay(null);
            display.setCurrent(form);
            try
            {
                ((Button)pressed.Control).PerformClick();
                CommandButton(form, "Delete").PerformClick();
                // setText after the form is shown must update the control, whose text the
                // assertion expects as "label: text".
                grouped.setText("two");
                Assert.Equal(1, pressed.Clicks);
                Assert.Equal(new[] { "cmd Delete" }, heard);
                Assert.Equal(new[] { true }, choice.isCheckBoxEnabled());
                Assert.Equal("Line", ((CheckBox)choice.Control).Text);
                Assert.Equal("G1: two", grouped.Control.Text);
                Assert.Equal("Grouped", button.getText());
            }
            finally { display.setCurrent(null); }

            // The remaining checks need no display: list row types, mode flags and table item
            // ordering.
            var list = new javax.microedition.lcdui.List("Rows", javax.microedition.lcdui.List.IMPLICIT);
            list.append(new ListItem("Row", null, "described"));
            // A ListItem with a description is rendered as a J2meListItemComplex row.
            Assert.IsType<J2meListItemComplex>(list.Panel.Container.Controls[0]);
            // Looking up a row by its name returns its index.
            Assert.Equal(0, list.getItemIdByItemName("Row"));
            // withFlags adds a flag, and isEqual is expected to still match the base mode with the
            // flag present.
            var mode = VisualisationMode.DisplayAsWidget.withFlags(VisualisationMode.HIDEABLE);
            Assert.True(mode.hasFlag(VisualisationMode.HIDEABLE) && mode.isEqual(VisualisationMode.DisplayAsWidget));
            var low = new pelvabex.gui.widget.DynamicTable.TableItem("i", "low");
            var high = new pelvabex.gui.widget.DynamicTable.TableItem("i", "high");
            high.setPriority(3);
            var items = new List<pelvabex.gui.widget.DynamicTable.TableItem> { low, high };
            // compareTo ranks the item with priority 3 ahead of the one without, so an ascending
            // sort puts high first.
            items.Sort((a, b) => a.compareTo(b));
            Assert.Same(high, items[0]);
        }

        [Fact]
        public void ContainerShowsOnlyTheLatestScreen()
        {
            // The container shows one screen at a time: assigning the second displayable must
            // remove the first one's control.
            var container = new J2meContainer();
            var first = new LForm("First");
            var second = new javax.microedition.lcdui.List("Second", javax.microedition.lcdui.List.IMPLICIT);
            container.Displayable = first;
            container.Displayable = second;
            Assert.Equal(new Control[] { second.Control }, container.Controls.Cast<Control>());
        }

        [Fact]
        public void SpriteTransformsHaveTheProfileValues()
        {
            // Each TRANS_ constant is checked against the fixed number the profile assigns to it,
            // in the order listed.
            Assert.Equal(new[] { 0, 5, 3, 6, 2, 7, 1, 4 }, new[] { Sprite.TRANS_NONE, Sprite.TRANS_ROT90, Sprite.TRANS_ROT180, Sprite.TRANS_ROT270,
                Sprite.TRANS_MIRROR, Sprite.TRANS_MIRROR_ROT90, Sprite.TRANS_MIRROR_ROT180, Sprite.TRANS_MIRROR_ROT270 });
        }

        /// <summary>
        /// Transition that is also its own target and records every target passed to
        /// executeTransition.
        /// </summary>
        class Recorded : IViewTransition, IViewTransitionTarget
        {
            public List<IViewTransitionTarget> Targets = new List<IViewTransitionTarget>();
            public void executeTransition(IViewTransitionTarget target) { Targets.Add(target); }
        }

        [Fact]
        public void ViewTransitionFollowsThePlanInTheWorkingFolder()
        {
            // A unique folder per run keeps the plan file from colliding with other runs.
            var dir = Path.Combine(Path.GetTempPath(), "lcdui-plan-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The plan holds a comment line and one rule naming a push from Form to List with the
            // Slide transition.
            File.WriteAllText(Path.Combine(dir, "ViewTransitionPlan.txt"), "# plan\ntypecheck(Push:Form-List)=Slide\n");
            var old = Environment.CurrentDirectory;
            var slide = new Recorded();
            try
            {
                // init reads the plan from the working folder, so the folder is switched only for
                // init and then restored and deleted; the plan must already be read by the time
                // init returns.
                Environment.CurrentDirectory = dir;
                // The pair registers `slide` under the name "Slide" that the plan refers to.
                ViewTransitionAnimationManager.me().init(new KeyValuePair<string, IViewTransition>("Slide", slide));
            }
            finally { Environment.CurrentDirectory = old; Directory.Delete(dir, true); }
            var form = new LForm("From");
            var list = new javax.microedition.lcdui.List("To", javax.microedition.lcdui.List.IMPLICIT);
            // Only this push from Form to List matches the plan; the pop and the push from List to
            // Form do not.
            ViewTransitionAnimationManager.me().requestAnimatePush(form, list, slide);
            ViewTransitionAnimationManager.me().requestAnimatePop(list, form, slide);
            ViewTransitionAnimationManager.me().requestAnimatePush(list, form, slide);
            // slide is passed as the target and is recorded exactly once, from the matching push.
            Assert.Equal(new IViewTransitionTarget[] { slide }, slide.Targets);
        }
    }
}

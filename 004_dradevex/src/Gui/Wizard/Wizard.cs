/*
 * Shows a list of WizardPages one at a time in a control with Back, Next and Cancel buttons, where
 * each page is a docked child found through OnControlAdded. Next and Back move mCurrent through
 * step, which skips pages that the PageTester rejects, and show swaps visibility, updates the
 * buttons and raises the page's Show event. Pages talk to each other through one lazily created
 * WizardEvent per event type, kept in mEvents. The hosting Form is closed with OK after the last
 * page, or with Cancel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using dradevex;

namespace Gui.Wizard
{
    /// <summary>
    /// A wizard: its WizardPages (added as controls) shown one at a time, with Back, Next and Cancel.
    /// Next asks the page (SubNext, CloseFromNext, IsPageValid) and goes to the next page that the
    /// PageTester lets through; Next on the last page and Cancel close the form with OK or Cancel.
    /// An exception from a page's handlers is shown and keeps the wizard on the page.
    /// </summary>
    public class Wizard : UserControl
    {
        private Button mBack = new Button { Text = "< Zurück", Width = 90, Anchor = AnchorStyles.Top | AnchorStyles.Right };
        private Button mNext = new Button { Text = "Weiter >", Width = 90, Anchor = AnchorStyles.Top | AnchorStyles.Right };
        private Button mCancel = new Button { Text = "Abbrechen", Width = 90, Anchor = AnchorStyles.Top | AnchorStyles.Right };
        /// <summary>
        /// Maps each event type T to its single WizardEvent&lt;T&gt;, so every page that asks for
        /// the same T shares one event.
        /// </summary>
        private Dictionary<Type, object> mEvents = new Dictionary<Type, object>();
        /// <summary>
        /// Index into Pages of the shown page; -1 until OnLoad has shown one.
        /// </summary>
        private int mCurrent = -1;

        public Wizard()
        {
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 40, Width = 400 };
            // The positions assume the panel's width of 400: Back sits at x=110, Next at 205 and
            // Cancel at 300, each 90 wide with a 5-pixel gap. The right anchor then keeps them at
            // the right edge.
            mBack.Location = new Point(buttons.Width - 290, 8);
            mNext.Location = new Point(buttons.Width - 195, 8);
            mCancel.Location = new Point(buttons.Width - 100, 8);
            buttons.Controls.AddRange(new Control[] { mBack, mNext, mCancel });
            mBack.Click += (s, e) => Back();
            mNext.Click += (s, e) => Next();
            mCancel.Click += (s, e) => close(DialogResult.Cancel);
            Pages = new List<WizardPage>();
            Controls.Add(buttons);
        }

        public List<WizardPage> Pages { get; private set; }

        /// <summary>
        /// Decides which pages are shown (null: all).
        /// </summary>
        public IWizardPageTester PageTester { get; set; }

        public Button NextButton { get { return mNext; } }

        public Button BackButton { get { return mBack; } }

        public WizardPage CurrentPage { get { return mCurrent < 0 ? null : Pages[mCurrent]; } }

        /// <summary>
        /// The content of the first page whose content is of that type.
        /// </summary>
        public InfoContainer FindPage(Type type)
        {
            foreach (WizardPage page in Pages)
            {
                // IsInstanceOfType also matches subclasses of the type, so the first page whose
                // content derives from it wins.
                if (type.IsInstanceOfType(page.GetContainer()))
                {
                    return page.GetContainer();
                }
            }
            return null;
        }

        public WizardEvent<T> WizardEvents<T>() where T : WizardEvent
        {
            object ev;
            if (!mEvents.TryGetValue(typeof(T), out ev))
            {
                mEvents[typeof(T)] = ev = new WizardEvent<T>();
            }
            return (WizardEvent<T>)ev;
        }

        /// <summary>
        /// Opens a link of a page's text.
        /// </summary>
        public void processLink(string link)
        {
            try
            {
                dradevex.ProcessHelper.open(link);
            }
            catch (Exception)
            {
                Log.logErrorUi("Öffnen von \"" + link + "\" fehlgeschlagen!");
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            WizardPage page = e.Control as WizardPage;
            if (page != null)
            {
                // Pages are kept in the order they are added, and that order is the navigation
                // order.
                Pages.Add(page);
                page.Visible = false;
                page.BringToFront();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Only when no page is shown yet, the first page that the tester allows is shown. If
            // there is none, nothing is shown.
            if (mCurrent < 0 && step(-1, 1) >= 0)
            {
                show(step(-1, 1), true);
            }
        }

        public void Next()
        {
            // Requires a shown page; CurrentPage stays null until OnLoad has shown one.
            WizardPage page = CurrentPage;
            InfoContainer content = page.GetContainer();
            try
            {
                // The order matters: the page's own SubNext comes first, then the CloseFromNext
                // handlers, and only then IsPageValid. The handlers therefore run even when the
                // page turns out to be invalid.
                if (content != null && content.SubNext())
                {
                    return;
                }
                PageEventArgs args = new PageEventArgs(page);
                page.raiseClose(true, args);
                if (args.Cancel || content != null && !content.PageValid())
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.logErrorUi(ex.Message);
                return;
            }
            int next = step(mCurrent, 1);
            if (next < 0)
            {
                // When no later page is allowed, Next acts as "Fertig" and closes the form with
                // OK.
                close(DialogResult.OK);
                return;
            }
            show(next, true);
        }

        public void Back()
        {
            WizardPage page = CurrentPage;
            InfoContainer content = page.GetContainer();
            try
            {
                if (content != null && content.SubBack())
                {
                    return;
                }
                PageEventArgs args = new PageEventArgs(page);
                page.raiseClose(false, args);
                if (args.Cancel)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.logErrorUi(ex.Message);
                return;
            }
            int prev = step(mCurrent, -1);
            // On the first allowed page the close handlers still run, but the wizard stays where
            // it is.
            if (prev >= 0)
            {
                show(prev, false);
            }
        }

        private int step(int from, int direction)
        {
            // Starts one past from, so from = -1 with direction 1 tries 0 first. For example, with
            // 4 pages, from = 1 and direction 1, indexes 2 and 3 are tried. If the tester rejects
            // both, the result is -1.
            for (int i = from + direction; i >= 0 && i < Pages.Count; i += direction)
            {
                if (PageTester == null || PageTester.shouldPageBeDisplayed(Pages[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        private void show(int index, bool fromNext)
        {
            WizardPage old = CurrentPage;
            mCurrent = index;
            Pages[index].Visible = true;
            // The old page is hidden only when it differs from the new one, so showing the current
            // index again leaves it visible.
            if (old != null && old != Pages[index])
            {
                old.Visible = false;
            }
            mBack.Enabled = step(index, -1) >= 0;
            // The Next caption changes to "Fertig" when no allowed page follows, which matches
            // Next closing the form.
            mNext.Text = step(index, 1) >= 0 ? "Weiter >" : "Fertig";
            try
            {
                // An exception from a Show handler is only logged; the page has already been
                // switched.
                Pages[index].raiseShow(fromNext);
            }
            catch (Exception ex)
            {
                Log.logErrorUi(ex.Message);
            }
        }

        private void close(DialogResult result)
        {
            Form form = FindForm();
            if (form != null)
            {
                // Does nothing when the wizard is not inside a Form.
                form.DialogResult = result;
                form.Close();
            }
        }
    }
}

/*
 * A panel that fills its Wizard parent as one page. Its first child is the page content, and every
 * child is docked to fill it. The wizard raises Show events after switching to the page and Close
 * events before leaving it, choosing the Next or Back variant by direction. Close handlers share
 * one PageEventArgs, whose Cancel the wizard checks afterwards.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Gui.Wizard
{
    /// <summary>
    /// One page of a Wizard; it holds the page's InfoContainer as its first control.
    /// </summary>
    [Designer(typeof(WizardPageDesigner))]
    public class WizardPage : Panel
    {
        public event EventHandler ShowFromNext;
        public event EventHandler ShowFromBack;
        public event PageEventHandler CloseFromNext;
        public event PageEventHandler CloseFromBack;

        public WizardPage()
        {
            Dock = DockStyle.Fill;
        }

        public Wizard GetWizard()
        {
            return Parent as Wizard;
        }

        public InfoContainer GetContainer()
        {
            // Only the first control counts; when that control is not an InfoContainer, the result
            // is null.
            return Controls.Count > 0 ? Controls[0] as InfoContainer : null;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            // Docking is set before the base raises ControlAdded, so handlers already see the
            // child set to fill the page.
            e.Control.Dock = DockStyle.Fill;
            base.OnControlAdded(e);
        }

        internal void raiseShow(bool fromNext)
        {
            EventHandler handler = fromNext ? ShowFromNext : ShowFromBack;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        internal void raiseClose(bool fromNext, PageEventArgs e)
        {
            // All subscribers get the same args, so a later handler can see or undo an earlier
            // Cancel.
            PageEventHandler handler = fromNext ? CloseFromNext : CloseFromBack;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}

/*
 * Asks whether a wizard page should be shown, and declares the page event delegate.
 */
using System.Windows.Forms;

namespace Gui.Wizard
{
    public interface IWizardPageTester
    {
        bool shouldPageBeDisplayed(WizardPage page);
    }

    public delegate void PageEventHandler(object sender, PageEventArgs e);
}

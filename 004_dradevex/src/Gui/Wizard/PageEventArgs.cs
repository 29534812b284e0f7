namespace Gui.Wizard
{
    /// <summary>
    /// The page a wizard is leaving or showing; a handler sets Cancel to stay on the page.
    /// </summary>
    public class PageEventArgs : System.EventArgs
    {
        public PageEventArgs(WizardPage page)
        {
            Page = page;
        }

        public WizardPage Page { get; private set; }

        public bool Cancel { get; set; }
    }
}

using System.Collections.Generic;

namespace Gui.Wizard
{
    /// <summary>
    /// The base of the events that a wizard's pages tell each other (one WizardEvent&lt;T&gt; per kind, see Wizard.WizardEvents).
    /// </summary>
    public class WizardEvent
    {
    }

    public class WizardEvent<T> where T : WizardEvent
    {
        public delegate void DelWizardEvent(object sender);

        public event DelWizardEvent Events;

        public void Fire(object sender)
        {
            if (Events != null)
            {
                Events(sender);
            }
        }
    }
}

/*
 * An event with no data that tells the setup wizard the phone has changed.
 */
namespace Gui.Wizard
{
    public class WizardEventPhoneChanged : WizardEvent
    {
        public WizardEventPhoneChanged()
        {
        }
    }
}

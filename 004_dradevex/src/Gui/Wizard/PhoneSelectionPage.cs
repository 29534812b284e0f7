/*
 * Wraps a MobilephoneGroupBox as the content of a wizard page. The box loads its choices when the
 * page loads, and its selection is exposed through PhoneObj, Phone and Vendor. Each selection
 * fires WizardEventPhoneChanged on the owning wizard, and Next is refused until a phone is chosen.
 */
using System.Drawing;
using System.Windows.Forms;
using dradevex;

namespace Gui.Wizard
{
    /// <summary>
    /// The page where the user picks the phone model (vendor and phone, kept in the profile);
    /// a choice tells the other pages through WizardEventPhoneChanged.
    /// </summary>
    public class PhoneSelectionPage : InfoContainer
    {
        private MobilephoneGroupBox mPhoneBox;

        public PhoneSelectionPage()
        {
            mPhoneBox = new MobilephoneGroupBox { Location = new Point(172, 10), Size = new Size(300, 130), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            mPhoneBox.PhoneSelected = phoneSelected;
            Controls.Add(mPhoneBox);
            // Moves the box to the front of the z-order, above the inherited left picture strip.
            Controls.SetChildIndex(mPhoneBox, 0);
            Name = "PhoneSelectionPage";
            Load += (s, e) => mPhoneBox.loadFromIni();
        }

        public Device PhoneObj { get { return mPhoneBox.getSelectedPhone(); } }

        public string Phone { get { return PhoneObj == null ? null : PhoneObj.getName(); } }

        public string Vendor { get { return mPhoneBox.getSelectedVendor() == null ? null : mPhoneBox.getSelectedVendor().getName(); } }

        private void phoneSelected(Device phone)
        {
            // A page that is not yet placed inside a wizard has nobody to notify, so the event is
            // skipped.
            if (GetPage() != null && GetPage().GetWizard() != null)
            {
                GetPage().GetWizard().WizardEvents<WizardEventPhoneChanged>().Fire(this);
            }
        }

        protected override bool IsPageValid()
        {
            // The wizard checks this after CloseFromNext, so a Next with no phone selected stays
            // on this page.
            return PhoneObj != null;
        }
    }
}

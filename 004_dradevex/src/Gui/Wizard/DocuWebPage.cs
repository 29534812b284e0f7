/*
 * Wizard page whose only child is a docuWebBrowser1 control filling the page. The wizard's Next
 * and Back buttons are passed on to the browser's Next and Previous calls. Once the page has a
 * parent, and not at design time, it subscribes to the wizard's phone-changed event. On each
 * change it copies Phone and Vendor from the wizard's PhoneSelectionPage into the browser.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Resources;
using System.ComponentModel.Design.Serialization;


namespace Gui.Wizard
{
    public partial class DocuWebPage : InfoContainer
    {
        public DocuWebPage()
            : base()
        {
            InitializeComponent();
        }


        public String Mode { set { docuWebBrowser1.Mode = value; } get { return docuWebBrowser1.Mode; } }

        /// <summary>
        /// Moves keyboard focus to the wizard's Next button. At design time it is skipped, since no
        /// wizard exists then.
        /// </summary>
        private void DocuWebPage_ShowFromNext(object sender, EventArgs e)
        {
            if (false == dradevex.util.ImageManager.IsDesignTime())
            {
                //focus next-button
                this.GetPage().GetWizard().NextButton.Focus();
            }
        }

        /// <summary>
        /// The browser's Next result is returned to the wizard base class unchanged, and so is the
        /// Previous result in SubBack.
        /// </summary>
        public override bool SubNext()
        {
            return docuWebBrowser1.Next();

        }
        public override bool SubBack() 
        {
            return docuWebBrowser1.Previous();
        }

        /// <summary>
        /// The page never blocks the wizard, whatever the browser shows.
        /// </summary>
        protected override bool IsPageValid()
        {
            return true;
        }

        private void DocuWebPage_ParentChanged(object sender, EventArgs e)
        {
            if (false == dradevex.util.ImageManager.IsDesignTime())
            {
                // The wizard is reached through GetPage(), so the event is subscribed here, when
                // the page is placed in a parent, rather than in the constructor.
                GetPage().GetWizard().WizardEvents<WizardEventPhoneChanged>().Events += new WizardEvent<WizardEventPhoneChanged>.DelWizardEvent(DocuWebPage_PhoneChanged);
            }
        }
        private void DocuWebPage_PhoneChanged(object sender)
        {
            if (false == dradevex.util.ImageManager.IsDesignTime())
            {
                // The wizard must contain a PhoneSelectionPage; without one, every phone change
                // throws.
                PhoneSelectionPage page = this.GetPage().GetWizard().FindPage(typeof(PhoneSelectionPage)) as PhoneSelectionPage;
                if (page == null)
                {
                    throw new Exception("Schwerwiegender Fehler PhoneSelectionPage nicht gefunden!");
                }
                docuWebBrowser1.Phone = page.Phone;
                docuWebBrowser1.Vendor = page.Vendor;
            }
        }

    }
}

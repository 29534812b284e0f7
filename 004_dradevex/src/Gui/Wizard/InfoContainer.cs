using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Gui.Wizard
{
    /// <summary>
    /// The content of a wizard page (the first control of a WizardPage), with a picture strip on the left.
    /// </summary>
    public class InfoContainer : UserControl
    {
        private PictureBox mLeftImage;
        private bool mDisableLeftImage;

        public InfoContainer()
        {
            mLeftImage = new PictureBox { Dock = DockStyle.Left, Width = 164, BackColor = Color.SteelBlue, Name = "leftImage" };
            Controls.Add(mLeftImage);
            BackColor = Color.White;
            Size = new Size(480, 350);
        }

        [DefaultValue(false)]
        public bool DisableLeftImage
        {
            get { return mDisableLeftImage; }
            set { mDisableLeftImage = value; mLeftImage.Visible = !value; }
        }

        public WizardPage GetPage()
        {
            return Parent as WizardPage;
        }

        /// <summary>
        /// Next within the page itself; true when the page moved on by itself (the wizard stays on it).
        /// </summary>
        public virtual bool SubNext()
        {
            return false;
        }

        /// <summary>
        /// Back within the page itself; true when the page moved back by itself.
        /// </summary>
        public virtual bool SubBack()
        {
            return false;
        }

        /// <summary>
        /// Whether the wizard may leave the page by Next.
        /// </summary>
        protected virtual bool IsPageValid()
        {
            return true;
        }

        internal bool PageValid()
        {
            return IsPageValid();
        }
    }
}

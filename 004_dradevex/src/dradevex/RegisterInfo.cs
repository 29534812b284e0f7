/*
 * Group box telling the user they run the free version. It holds a text label, a right-aligned
 * link to a page about the free version's restrictions and a link that opens the license-code
 * form. Static helpers open fixed installer URLs through ProcessHelper.open. If that call throws,
 * they log an error to the UI.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace dradevex
{
    public class RegisterInfo : GroupBox
    {
        Label mText;
        LinkLabel mLinkMore, mLink;
        public RegisterInfo()
        {
            this.Size = new Size(500, 76);

            mText = new Label();
            this.Controls.Add(mText);

            this.BackColor = Color.FromArgb(236, 233, 216);
            // Anchored on all four sides, so the label stretches and shrinks with the box.
            mText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right;
            mText.ForeColor = Color.Black;
            mText.Location = new System.Drawing.Point(8, 16);
            mText.Name = "label1";
            mText.Size = new System.Drawing.Size(320, 30);
            mText.TabIndex = 99;
            mText.Text = "Du verwendest die kostenlose Version des ape@map desktop.";
            

            mLinkMore = new LinkLabel();
            mLinkMore.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            mLinkMore.Size = new Size(120, 44);
            // X is computed from the 500-pixel width set above, 10 pixels in from the right edge.
            // The right anchor keeps it there when the box is resized.
            mLinkMore.Location = new Point(this.ClientSize.Width - mLinkMore.Width - 10, this.mText.Location.Y);
            mLinkMore.ForeColor = Color.Red;
            mLinkMore.TextAlign = ContentAlignment.MiddleRight;
            mLinkMore.Name = "linkLabel2";
            mLinkMore.TabIndex = 100;
            mLinkMore.TabStop = true;
            mLinkMore.Text = "Einschränkungen der kostenlosen Version...";
            mLinkMore.LinkClicked += new LinkLabelLinkClickedEventHandler(mLinkMore_LinkClicked);
            this.Controls.Add(mLinkMore);

            mLink = new LinkLabel();
            mLink.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            mLink.Location = new System.Drawing.Point(8, 44);
            mLink.Name = "linkLabel1";
            mLink.Size = new System.Drawing.Size(168, 24);
            mLink.TabIndex = 1;
            mLink.TabStop = true;
            mLink.Text = "ape@map freischalten";
            mLink.LinkClicked += new LinkLabelLinkClickedEventHandler(mLink_LinkClicked);
            this.Controls.Add(mLink);
        }

        void mLinkMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string path = "http://product.example/unregistered.shtml";
            // result starts above 32 and drops to 0 only when open throws, so the error is logged
            // only on an exception.
            int result = 33;
            try { ProcessHelper.open(path); } catch (Exception) { result = 0; }
            if (result <= 32)
            {
                Log.logErrorUi("Öffnen von \"" + path + "\" fehlgeschlagen!");
            }
        }

        void mLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            register();
        }

        public static void register()
        {
            // Each call creates and shows a new, non-modal license form, so repeated clicks open
            // several.
            new zaltalin.license.EnterLicenseCode().Show();
        }

        /// <summary>
        /// Opens any URL with the same throw-to-error logging as the restrictions link.
        /// </summary>
        public static void download(string download_url)
        {
            int result = 33;
            try { ProcessHelper.open(download_url); } catch (Exception) { result = 0; }
            if (result <= 32)
            {
                Log.logErrorUi("Öffnen von \"" + download_url + "\" fehlgeschlagen!");
            }
        }

        /// <summary>
        /// Opens the fixed main installer URL.
        /// </summary>
        public static void download()
        {
            download("http://product.example/downloads/apemap.msi");
        }
        /// <summary>
        /// Opens the fixed plugin installer URL.
        /// </summary>
        public static void downloadPlugin()
        {
            download("http://product.example/downloads/apemap_plugin_setup.msi");
        }
    }
}

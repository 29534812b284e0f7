/*
 * Shows a read-only, borderless rich-text page inside the wizard, with its content loaded from an
 * RTF file chosen through RtfDocumentName. It also defines a derived page that checks a phone has
 * been unplugged before the wizard moves on. The text box hands focus to the wizard's Next button
 * and passes clicked links to the wizard's processLink. PhoneDisconnectPage hooks the page's
 * CloseFromNext event on load. It then looks up the selected device of the PhoneConnectionPage and
 * runs a background check that throws while that device still reports a connection.
 */
using dradevex.gui;
using dradevex.util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Gui.Wizard
{
    public class InfoPageRtf : InfoContainer
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RichTextBox lblDescription;
	    string mRtfFile;

        public InfoPageRtf()
		{
			// Diese Methode ist für die Unterstützung des Designers erforderlich.
			// Der Inhalt der Methode kann nicht mit dem Code-Editor geändert werden.
			InitializeComponent();

            if (lblDescription != null)
                lblDescription.BorderStyle = BorderStyle.None;


            lblDescription.GotFocus += new EventHandler(lblDescription_GotFocus);

           
		}

        /// <summary>
        /// Focus entering the read-only text box is passed straight on to the wizard's Next button.
        /// </summary>
        private void lblDescription_GotFocus(object sender, EventArgs e)
        {
            GetPage().GetWizard().NextButton.Focus();
        }


		/// <summary>
		/// Bereinigen der verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.lblDescription = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.lblDescription.BackColor = System.Drawing.Color.White;
            this.lblDescription.Location = new System.Drawing.Point(172, 10);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.ReadOnly = true;
            this.lblDescription.Size = new System.Drawing.Size(304, 328);
            this.lblDescription.TabIndex = 8;
            this.lblDescription.Text = "";
            this.lblDescription.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.lblDescription_LinkClicked);
            // 
            // InfoPageRtf
            // 
            this.Controls.Add(this.lblDescription);
            this.Name = "InfoPageRtf";
            this.Load += new System.EventHandler(this.InfoPageRtf_Load);
            this.Controls.SetChildIndex(this.lblDescription, 0);
            this.ResumeLayout(false);

		}
		#endregion
		#region properties

        [Category("Appearance")]
        public string RtfDocumentName
        {
            // A null file name reads back as an empty string.
            get { return mRtfFile==null ? "" : mRtfFile; }
            set 
            { 
                mRtfFile = value;

                 if(lblDescription==null)
                    return;
                // The name is resolved to a file path by RtfDocuments, and the whole file is read
                // and assigned as RTF, replacing any earlier content. A missing file makes the
                // StreamReader throw out of the setter.
                string rtfPath = RtfDocuments.me().getRtf(mRtfFile);

                using (var stream = new System.IO.StreamReader(rtfPath))
                {
                    lblDescription.Rtf = stream.ReadToEnd();
                }

            }
        }

		#endregion
		#region verify
		protected override bool IsPageValid()
		{			
			// The page takes no input, so it is always valid.
			return true;
		}
		#endregion
        private void InfoPageRtf_Load(object sender, EventArgs e)
        {

        }

        private void lblDescription_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            if (ImageManager.IsDesignTime())
                return;


            // TopMost is cleared on the hosting form before the wizard handles the link text.
            if (this.ParentForm != null)
                this.ParentForm.TopMost = false;
            GetPage().GetWizard().processLink(e.LinkText);
        }
	}




    public class PhoneDisconnectPage : InfoPageRtf
    {
        public PhoneDisconnectPage()
        {
            InitializeComponent();
        }

        

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "PhoneDisconnectPage";
            this.Load += new System.EventHandler(this.PhoneDisconnectPage_Load);
            this.ResumeLayout(false);

        }


        private void PhoneDisconnectPage_Load(object sender, EventArgs e)
        {
            this.GetPage().CloseFromNext += new PageEventHandler(this.PhoneDisconnectPage_CloseFromNext);
        }






        private void PhoneDisconnectPage_CloseFromNext(object sender, PageEventArgs e)
        {


            if (ImageManager.IsDesignTime())
                return;


            // The device comes from the PhoneConnectionPage found in the same wizard. A missing
            // page or an unselected device raises an exception before any check runs.
            var pageConnect = this.GetPage().GetWizard().FindPage(typeof(PhoneConnectionPage)) as PhoneConnectionPage;

            if (pageConnect == null)
                throw new Exception("Schwerwiegender Fehler PhoneConnectionPage nicht gefunden!");

            if (pageConnect.SelectedDevice == null)
                throw new Exception("Schwerwiegender Fehler PhoneConnectionPage.SelectedDevice==null!");

            var dev = pageConnect.SelectedDevice;

            // The check runs through GuiTools.ExecuteBackgroundTaskWait under the shown caption.
            // It throws, with the device text in the message, while isConnected still returns
            // true.
            GuiTools.ExecuteBackgroundTaskWait(this.ParentForm, "Prüfe Handy-Trennung", 

                delegate()
                {
                    if (dev.isConnected())
                        throw new Exception("Dein Handy ist noch immer mit dem PC verbunden!\nBitte vom PC trennen.\n\nDevice: "+dev);
                });


        }

    }
}

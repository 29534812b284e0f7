/*
 * Wizard page where the user picks the wired removable drive of a phone as the install target,
 * under help text loaded from an RTF document. On load it hooks the page's ShowFromNext and
 * CloseFromNext events. On moving forward, the close handler rejects the step by throwing an
 * exception with a German message when no drive is found, none is selected, or the drive has under
 * 256 MB free. IsPageValid and the SelectedDevice and RootDirectory properties all read the
 * current selection from the drive combo.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using dradevex;
using dradevex.Directories;
using dradevex.gui;
using dradevex.util;

namespace Gui.Wizard
{
    public class PhoneConnectionPage : InfoContainer
    {
        private ApemapDriveComboEx apemapDriveCombo1;
        private RichTextBox lblDescription;
        private string rootDirectory;
        private Label label1;
        private Label label2;
        private IContainer components;

        public PhoneConnectionPage()
        {
            InitializeComponent();
            this.SuspendLayout();

            this.ResumeLayout(false);
        }

        private void PhoneConnectionPage_Load(object sender, EventArgs e)
        {
            // The handlers are attached here rather than in the constructor, so GetPage() is only
            // called once the page is loading.
            this.GetPage().CloseFromNext += new PageEventHandler(PhoneConnectionPage_CloseFromNext);
            this.GetPage().ShowFromNext += new EventHandler(PhoneConnectionPage_ShowFromNext);

            // RtfDocuments resolves the file name to a path, and the whole file is read into the
            // read-only rich text box as RTF markup.
            string rtfFile = RtfDocuments.me().getRtf("ConnectInfo.rtf");
            using (StreamReader res = new StreamReader(rtfFile))
            {
                lblDescription.Rtf = res.ReadToEnd();
            }
        }

        private void PhoneConnectionPage_ShowFromNext(object sender, EventArgs e)
        {
        }

        private void PhoneConnectionPage_CloseFromNext(object sender, PageEventArgs e)
        {
            // Skipped at design time, so the designer neither scans drives nor throws.
            if (ImageManager.IsDesignTime() == false)
            {
                if (apemapDriveCombo1.getAllPossibleDrives().Count == 0)
                {
                    throw new Exception("Es konnte kein Wechseldatenträger/Handy gefunden werden, bitte verbinde dein Telefon mit dem PC.");
                }

                if (apemapDriveCombo1.getSelectedDrive() == null)
                {
                    throw new Exception("Bitte wähle im Auswahlfeld ganz unten ein Laufwerk aus.");
                }
                IApemapDevice dev = apemapDriveCombo1.getSelectedDrive();
                // RootDirectory is the selected drive's root here, because a null selection has
                // already thrown above.
                DiskInfo di = new DiskInfo(this.RootDirectory);
                // 268435456 is 256 × 1024 × 1024 bytes, so for example a card with 200 MB free
                // fails the check.
                if (di.FreeBytesAvailable < 268435456) // 256MB
                {
                    // Sizes are whole MB by integer division, e.g. 1,610,612,736 bytes gives 1536.
                    string diskInfoText = "Gesamter Speicher: " + (di.TotalNumberOfBytes / (1024 * 1024)).ToString() + " MB" + "\n";
                    diskInfoText += "Freier Speicher: " + (di.FreeBytesAvailable / (1024 * 1024)).ToString() + " MB" + "\n";

                    // A card whose total size is under 256 MB can never pass, so it gets a
                    // different message from a card that is merely full.
                    if (di.TotalNumberOfBytes < 268435456)
                    {
                        throw new Exception("Für die Installation sind mindestens 256 MB freier Speicher erforderlich!" + "\n\n" +
                        "Deine Speicherkate ist zu klein." + "\n\n" +
                        diskInfoText);
                    }
                    else
                    {
                        throw new Exception("Für die Installation sind mindestens 256 MB freier Speicher erforderlich!" + "\n\n" +
                        "Bitte Daten löschen oder eine größere Speicherkarte verwenden."+ "\n\n" +
                        diskInfoText);
                    }
                }
            }
        }

        protected override bool IsPageValid()
        {
            return apemapDriveCombo1.getSelectedDrive() != null;
        }

        private void mForgotPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url = "http://outdoormaps.example/forum/profile.php?mode=sendpassword";
            // The result starts above 32 and drops to 0 only when Process.Start throws, so the
            // check below logs exactly on failure.
            int result = 33;
            try { System.Diagnostics.Process.Start(url); } catch (Exception) { result = 0; }

            if (result <= 32)
            {
                Log.logErrorUi("Öffnen von \"" + url + "\" fehlgeschlagen!");
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url = "http://outdoormaps.example/forum/profile.php?mode=register";
            // Same pattern as above: the error is logged only if starting the URL throws.
            int result = 33;
            try { System.Diagnostics.Process.Start(url); } catch (Exception) { result = 0; }

            if (result <= 32)
            {
                Log.logErrorUi("Öffnen von \"" + url + "\" fehlgeschlagen!");
            }
        }

        public IApemapDevice SelectedDevice
        {
            get
            {
                return apemapDriveCombo1.getSelectedDrive();
            }
        }

        /// <summary>
        /// Keeps the last non-null root in a field, so if the selection is cleared later this
        /// returns the previous root, or null if nothing was ever selected.
        /// </summary>
        public string RootDirectory
        {
            get
            {
                if (apemapDriveCombo1.getSelectedDrive() != null)
                {                    
                    rootDirectory = apemapDriveCombo1.getSelectedDrive().getRootDir();                    
                }
                return rootDirectory;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The drive combo is limited to wired connections and fills itself in destination-drive
        /// search mode.
        /// </summary>
        private void InitializeComponent()
        {
            this.apemapDriveCombo1 = new ApemapDriveComboEx();
            this.lblDescription = new RichTextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.SuspendLayout();
            // 
            // apemapDriveCombo1
            // 
            this.apemapDriveCombo1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.apemapDriveCombo1.BorderStyle = BorderStyle.FixedSingle;
            this.apemapDriveCombo1.CurrentDeviceChanged = null;
            this.apemapDriveCombo1.EnabledConnectionModes = ApemapDriveComboEx.ConnectionModeTypes.Wired;
            this.apemapDriveCombo1.FillMode = ApemapDriveManagement.SearchMode.eDestinationDrive;
            this.apemapDriveCombo1.Location = new Point(188, 110);
            this.apemapDriveCombo1.Name = "apemapDriveCombo1";
            this.apemapDriveCombo1.Size = new Size(358, 80);
            this.apemapDriveCombo1.TabIndex = 9;
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblDescription.BackColor = Color.White;
            this.lblDescription.BorderStyle = BorderStyle.None;
            this.lblDescription.Location = new Point(182, 12);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.ReadOnly = true;
            this.lblDescription.Size = new Size(358, 98);
            this.lblDescription.TabIndex = 10;
            this.lblDescription.Text = "";
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(184, 74);
            this.label1.Name = "label1";
            this.label1.Size = new Size(481, 20);
            this.label1.TabIndex = 12;
            this.label1.Text = "Bitte den Wechseldatenträger, deines Telefons auswählen:";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            this.label1.Click += new EventHandler(this.label1_Click);
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(185, 198);
            this.label2.Name = "label2";
            this.label2.Size = new Size(311, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "(Wenn nur einer gefunden wurde, ist er automatisch ausgewählt)";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // PhoneConnectionPage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.apemapDriveCombo1);
            this.Name = "PhoneConnectionPage";
            this.Size = new Size(551, 250);
            this.Load += new EventHandler(this.PhoneConnectionPage_Load);
            this.Controls.SetChildIndex(this.apemapDriveCombo1, 0);
            this.Controls.SetChildIndex(this.lblDescription, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }
    }
}

/*
 * Wizard page where the user picks the phone's target drive from a drive combo, and the page
 * cannot move on until a drive is selected. Once the control has a parent, it subscribes to the
 * wizard's phone-changed event, which copies the chosen phone's connection modes into the combo.
 * Showing the page through ShowFromNext rescans the drives. CloseFromNext throws when no drive
 * exists or none is selected. The current choice is exposed through RalrivelDrive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using dradevex;
using dradevex.util;

namespace Gui.Wizard
{
	public class PhoneConnectionPage2 : InfoContainer
	{
		private RichTextBox lblDescription;
		private Label label1;
		private Label label2;
		private ApemapDriveComboEx ralrivelDriveCombo1;
		private System.ComponentModel.IContainer components = null;

		public PhoneConnectionPage2()
		{
			InitializeComponent();

			// need something else, constructor is to early (no parent, no wizard)
			this.ParentChanged += (a, b) =>
			{
				// The subscription keeps the combo's allowed connection modes in step with the
				// phone chosen on the selection page.
				this.GetPage().GetWizard().WizardEvents<WizardEventPhoneChanged>().Events += PhoneConnectionPage2_Events;
			};
		}

		private void PhoneConnectionPage2_Events(object sender)
		{
			PhoneSelectionPage page = sender as PhoneSelectionPage;
			if (page != null)
			{
				// The "connectionmodes" capability is converted with Convert.ToInt32 and cast to
				// ConnectionModeTypes; non-numeric text makes Convert.ToInt32 throw.
				ralrivelDriveCombo1.EnabledConnectionModes = (ApemapDriveComboEx.ConnectionModeTypes)Convert.ToInt32(page.PhoneObj.getCapability("connectionmodes"));
			}
		}

		private void PhoneConnectionPage2_Load(object sender, EventArgs e)
		{
			// These page events are wired in Load because GetPage only works once the control sits
			// inside the wizard.
			this.GetPage().CloseFromNext += new PageEventHandler(PhoneConnectionPage2_CloseFromNext);
			this.GetPage().ShowFromNext += new EventHandler(PhoneConnectionPage2_ShowFromNext);

			// getRtf yields a path, and that file's contents become the description text.
			String rtfDoc = RtfDocuments.me().getRtf("ConnectInfo2.rtf");
			using (StreamReader sr = new StreamReader(rtfDoc))
			{
				lblDescription.Rtf = sr.ReadToEnd();
			}
		}

		void PhoneConnectionPage2_ShowFromNext(object sender, EventArgs e)
		{
			// The combo rescans on each show, so a phone plugged in meanwhile appears.
			ralrivelDriveCombo1.refill();
		}

		void PhoneConnectionPage2_CloseFromNext(object sender, PageEventArgs e)
		{
			// In the designer there are no devices to check, so both checks are skipped there.
			if (ImageManager.IsDesignTime() == false)
			{
				List<dradevex.Directories.IApemapDevice> devices = ralrivelDriveCombo1.getAllPossibleDrives();
				if (devices == null || devices.Count == 0)
				{
					// Having no candidate drive at all gets a different message from having
					// candidates but no selection.
					throw new Exception("Es konnte kein Wechseldatenträger/Zielgerät gefunden werden, bitte verbinde dein Telefon mit dem PC.");
				}

				if (ralrivelDriveCombo1.getSelectedDrive() == null)
				{
					throw new Exception("Bitte wähle im Auswahlfeld ganz unten ein Laufwerk aus.");
				}
			}
		}

		protected override bool IsPageValid()
		{
			try
			{
				// Any exception from the combo counts as invalid, so the page is valid only with a
				// selected drive.
				return ralrivelDriveCombo1.getSelectedDrive() != null;
			}
			catch (Exception)
			{
				return false;
			}
		}

		void mForgotPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			String url = @"http://forum-site.example/forum/profile.php?mode=sendpassword";
			// ret starts above 32 and drops to 0 only when Process.Start throws, so the error is
			// logged only for an exception.
			int ret = 33;
			try { System.Diagnostics.Process.Start(url); } catch (Exception) { ret = 0; }
			if (ret <= 32)
			{
				Log.logErrorUi("Öffnen von \"" + url + "\" fehlgeschlagen!");
			}
		}

		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			String url = @"http://forum-site.example/forum/profile.php?mode=register";
			int ret = 33;
			// Same scheme as above: the log line is written only if Process.Start throws.
			try { System.Diagnostics.Process.Start(url); } catch (Exception) { ret = 0; }
			if (ret <= 32)
			{
				Log.logErrorUi("Öffnen von \"" + url + "\" fehlgeschlagen!");
			}
		}

		/// <summary>
		/// Read from the combo on every access, so it reflects the current selection and may be
		/// null.
		/// </summary>
		public dradevex.Directories.IApemapDevice RalrivelDrive { get { return this.ralrivelDriveCombo1.getSelectedDrive(); } }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblDescription = new System.Windows.Forms.RichTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.ralrivelDriveCombo1 = new dradevex.ApemapDriveComboEx();
			this.SuspendLayout();
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblDescription.BackColor = System.Drawing.Color.White;
			this.lblDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lblDescription.Location = new System.Drawing.Point(182, 12);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.ReadOnly = true;
			this.lblDescription.Size = new System.Drawing.Size(538, 186);
			this.lblDescription.TabIndex = 10;
			this.lblDescription.Text = "";
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label1.Location = new System.Drawing.Point(184, 201);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(198, 20);
			this.label1.TabIndex = 12;
			this.label1.Text = "Bitte Handy auswählen:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.label2.Location = new System.Drawing.Point(185, 324);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(315, 13);
			this.label2.TabIndex = 13;
			this.label2.Text = "(Wenn nur eines gefunden wurde, ist es automatisch ausgewählt)";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ralrivelDriveCombo1
			// 
			this.ralrivelDriveCombo1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.ralrivelDriveCombo1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ralrivelDriveCombo1.FillMode = dradevex.ApemapDriveManagement.SearchMode.eNavbr;
			this.ralrivelDriveCombo1.Location = new System.Drawing.Point(191, 226);
			this.ralrivelDriveCombo1.Name = "ralrivelDriveCombo1";
			this.ralrivelDriveCombo1.Size = new System.Drawing.Size(528, 89);
			this.ralrivelDriveCombo1.TabIndex = 14;
			// 
			// PhoneConnectionPage2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ralrivelDriveCombo1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblDescription);
			this.Name = "PhoneConnectionPage2";
			this.Size = new System.Drawing.Size(731, 381);
			this.Load += new System.EventHandler(this.PhoneConnectionPage2_Load);
			this.Controls.SetChildIndex(this.lblDescription, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.ralrivelDriveCombo1, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}

}

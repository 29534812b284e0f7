/*
 * Group box where the user picks a phone vendor and then a device model from a list read from
 * phones.xml. It shows a status icon and a tooltip with the device's screen data, and reports the
 * choice through the PhoneSelected delegate. Picking a vendor fills and enables the phone combo.
 * Picking a phone updates the icon and tooltip, then, only when a listener is set, saves vendor
 * and phone to settings and calls it. loadFromIni restores a stored pair by setting both combos'
 * SelectedIndex, which raises the same handlers. Init runs after InitializeComponent because it
 * fills controls that method creates.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using dradevex.util;
using valderen.fileaccess;

namespace dradevex
{
    [StoreAndLoadSection("MobilephoneGroupBox")]
    public class MobilephoneGroupBox : GroupBox
    {
        private ComboBox mCombo_vendor;
        private ComboBox mCombo_Phone;
        private PictureBox mDeviceState;
        private System.Windows.Forms.ToolTip mToolTip = new ToolTip();
        /// <summary>
        /// Indexed by the value getDeviceState returns; out-of-range states fall back to index 0.
        /// </summary>
        private Image[] mDeviceStateImages = new Image[3];
        private DeviceList mDeviceList;
        private Vendor mVendor;
        private Device mDevice;
        private Label label_vendor;
        private Label label_phone;
        private LinkLabel linkLabel1;

        /// <summary>
        /// Init sets this to null; while it stays null, choosing a phone neither saves settings nor
        /// notifies anyone.
        /// </summary>
        public DelegatePhoneSelected PhoneSelected;

        public Vendor getSelectedVendor() { return this.mVendor; }
        public Device getSelectedPhone() { return this.mDevice; }
        /// <summary>
        /// FindString matches the start of an item's text and returns -1 when nothing matches,
        /// which clears that combo's selection. The vendor is set first so its handler has filled
        /// the phone list before the phone is looked up.
        /// </summary>
        public void setVendorAndPhone(string vendor_name, string phone_name)
        {
               int vendorIndex = this.mCombo_vendor.FindString(vendor_name);
               this.mCombo_vendor.SelectedIndex = vendorIndex;

               int phoneIndex = this.mCombo_Phone.FindString(phone_name);
               this.mCombo_Phone.SelectedIndex = phoneIndex;                  
        }


        public MobilephoneGroupBox()  : base()    
        {
            InitializeComponent();
            Init();                                       
        }

        public static DeviceList createDeviceList()
        {
            // The application directory is searched first; if phones.xml is not there, the bare
            // name is resolved against the process's current directory.
            string file = System.IO.Path.Combine(dradevex.Properties.inst().getAppDirectory(), "phones.xml");
            if (!System.IO.File.Exists(file))
            {
                file = "phones.xml";
            }            
            return new DeviceList(file);
        }
        
        private void Init()
        {
            this.Text = Gui.Wizard.RtfDocuments.getLocalString("phone_selection");
            this.PhoneSelected = null;
            // At design time no device list is loaded, so the vendor combo stays empty and the
            // labels keep their designer text.
            if (!dradevex.util.ImageManager.IsDesignTime())
            {
                this.mDeviceList = createDeviceList();
                System.Collections.ArrayList vendors = this.mDeviceList.getVendorNames();
                for (int i = 0; i < vendors.Count; i++)
                {
                    this.mCombo_vendor.Items.Add(vendors[i]);
                }
                this.label_vendor.Text = dradevex.Properties.inst().getLocalString("phone_vendor");
                this.label_phone.Text = dradevex.Properties.inst().getLocalString("phone_type");
            }
            this.mDeviceStateImages[0] = dradevex.util.ImageManager.me().GetBitmap("ok3.gif");
            this.mDeviceStateImages[1] = dradevex.util.ImageManager.me().GetBitmap("ok2.gif");
            this.mDeviceStateImages[2] = dradevex.util.ImageManager.me().GetBitmap("ok.gif");
            // Image 0 is shown until a phone with a valid state is chosen.
            this.mDeviceState.Image = this.mDeviceStateImages[0];            
        }

        #region Vom Windows Forms Designer generierter Code

        private void InitializeComponent()
        {
            this.label_vendor = new System.Windows.Forms.Label();
            this.mCombo_vendor = new System.Windows.Forms.ComboBox();
            this.label_phone = new System.Windows.Forms.Label();
            this.mCombo_Phone = new System.Windows.Forms.ComboBox();
            this.mDeviceState = new System.Windows.Forms.PictureBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.mDeviceState)).BeginInit();
            this.SuspendLayout();
            // 
            // label_vendor
            // 
            this.label_vendor.Location = new System.Drawing.Point(14, 34);
            this.label_vendor.Name = "label_vendor";
            this.label_vendor.Size = new System.Drawing.Size(75, 19);
            this.label_vendor.TabIndex = 0;
            this.label_vendor.Text = "phone_vendor";
            this.label_vendor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // mCombo_vendor
            // 
            this.mCombo_vendor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mCombo_vendor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mCombo_vendor.Location = new System.Drawing.Point(95, 32);
            this.mCombo_vendor.Name = "mCombo_vendor";
            this.mCombo_vendor.Size = new System.Drawing.Size(327, 21);
            this.mCombo_vendor.TabIndex = 1;
            this.mCombo_vendor.SelectedIndexChanged += new System.EventHandler(this.Combo_Vendor_IndexChanged);
            // 
            // label_phone
            // 
            this.label_phone.Location = new System.Drawing.Point(11, 59);
            this.label_phone.Name = "label_phone";
            this.label_phone.Size = new System.Drawing.Size(78, 18);
            this.label_phone.TabIndex = 2;
            this.label_phone.Text = "phone_type";
            this.label_phone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // mCombo_Phone
            // 
            this.mCombo_Phone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mCombo_Phone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mCombo_Phone.Enabled = false;
            this.mCombo_Phone.Location = new System.Drawing.Point(95, 59);
            this.mCombo_Phone.Name = "mCombo_Phone";
            this.mCombo_Phone.Size = new System.Drawing.Size(300, 21);
            this.mCombo_Phone.TabIndex = 3;
            this.mCombo_Phone.SelectedIndexChanged += new System.EventHandler(this.Combo_Phone_IndexChanged);
            // 
            // mDeviceState
            // 
            this.mDeviceState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mDeviceState.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.mDeviceState.Location = new System.Drawing.Point(406, 59);
            this.mDeviceState.Name = "mDeviceState";
            this.mDeviceState.Size = new System.Drawing.Size(16, 16);
            this.mDeviceState.TabIndex = 4;
            this.mDeviceState.TabStop = false;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(94, 98);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(129, 13);
            this.linkLabel1.TabIndex = 5;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Information vom Hersteller";

            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);

            // 
            // MobilephoneGroupBox
            // 
            this.ClientSize = new System.Drawing.Size(447, 119);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.label_vendor);
            this.Controls.Add(this.mCombo_vendor);
            this.Controls.Add(this.label_phone);
            this.Controls.Add(this.mCombo_Phone);
            this.Controls.Add(this.mDeviceState);
            this.Name = "MobilephoneGroupBox";
            ((System.ComponentModel.ISupportInitialize)(this.mDeviceState)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private void Combo_Vendor_IndexChanged(object sender, System.EventArgs args)
        {
            try
            {
                if (dradevex.util.ImageManager.IsDesignTime())
                {
                    return;
                }
                System.Windows.Forms.ComboBox combo = (System.Windows.Forms.ComboBox)sender;
                // For a DropDownList, combo.Text is the selected vendor name. An unknown name sets
                // mVendor to null and returns with the phone list unchanged.
                this.mVendor = this.mDeviceList.getVendor(combo.Text);
                if (this.mVendor == null)
                {
                    return;
                }
                this.mCombo_Phone.Items.Clear();
                System.Collections.ArrayList devices = this.mVendor.getDeviceNames();
                for (int i = 0; i < devices.Count; i++)
                {
                    // Items are Device objects, so the combo displays their ToString and
                    // Combo_Phone_IndexChanged can cast SelectedItem back to Device.
                    Device d = this.mVendor.getDev(devices[i].ToString());              
                    this.mCombo_Phone.Items.Add(d);               
                }
                this.mCombo_Phone.Enabled = true;
            }
            catch (System.Exception)
            {

            }
        }

        private void Combo_Phone_IndexChanged(object sender, System.EventArgs args)
        {
            try
            {
                if (dradevex.util.ImageManager.IsDesignTime())
                {
                    return;
                }
                ComboBox combo = (ComboBox)sender;

                this.mDevice = (Device)combo.SelectedItem;

                // When the selection is cleared, mDevice is null and this call throws, which the
                // catch below swallows.
                int val = this.mDevice.getDeviceState();
                // Example: a state of 3 or -1 is shown with image 0.
                if (val < 0 || val >= this.mDeviceStateImages.Length)
                {
                    val = 0;
                }
                this.mDeviceState.Image = this.mDeviceStateImages[val];
                System.Text.StringBuilder tip = new System.Text.StringBuilder();
                tip.Append("Screensize (" + mDevice.getScreenWidth() + "," + mDevice.getScreenHeight() + ")\n");
                tip.Append("Scale (" + mDevice.getScale() + ")\n");
                tip.Append("TiledSize (" + mDevice.getTileWidth() + "," + mDevice.getTileHeight()+")");
                // The same device summary is attached as a tooltip to both combos.
                this.mToolTip.SetToolTip(this.mCombo_vendor, tip.ToString());
                this.mToolTip.SetToolTip(this.mCombo_Phone, tip.ToString());

                if (this.PhoneSelected != null)
                {
                    // Settings are written before the listener runs.
                    saveToIni();
                    this.PhoneSelected(mDevice);
                }                
            }
            catch (System.Exception)
            {

            }
            
        }

        public void saveToIni()
        {
            // Both a vendor and a phone must be selected here, otherwise the call throws.
            dradevex.Properties.inst().setString("values", "vendor", getSelectedVendor().getName());
            dradevex.Properties.inst().setString("values", "phone", getSelectedPhone().getName());
        }

        public void loadFromIni()
        {
            {
                try
                {
                    // If either read throws, nothing is selected and PhoneSelected is not called
                    // from here.
                    this.setVendorAndPhone(
                        dradevex.Properties.inst().getStringThrow("values", "vendor"),
                        dradevex.Properties.inst().getStringThrow("values", "phone"));
                    if (this.PhoneSelected != null)
                    {
                        // mDevice is whatever the phone handler last stored; it is not checked
                        // here.
                        this.PhoneSelected(mDevice);
                    }
                }
                catch (Exception)
                {
                    //do nothing
                }

            }        
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            if (this.mDevice == null)
            {
                Log.logErrorUi("Kein Device ausgewählt!");
                return;
            }

            // The device's "deviceinfo" description is handed to ProcessHelper.open as the target
            // to open.
            string url = this.mDevice.getDescription("deviceinfo");
            try
            {
                ProcessHelper.open(url);
            }
            catch (Exception)
            {
                Log.logErrorUi("Öffnen von \""+url+"\" fehlgeschlagen!");
            }
        }

        public delegate void DelegatePhoneSelected(Device phone);

    }

}

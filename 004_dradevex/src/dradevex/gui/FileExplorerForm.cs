/*
 * A two-pane form for copying files between a local disk tree and the tree of a connected phone. A
 * pluggable usage strategy supplies the roots, sort order, the file to preselect and change
 * events, and the factory methods choose a track or a general-file strategy. The constructor links
 * phone selection to the drive combo's connection modes, and the combo's current device to the
 * remote tree's data source. Load then configures both trees and binds the local disk root. The
 * arrow buttons copy the selection in either direction and report failures through the UI log.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using valderen.fileaccess;
using dradevex.util;

namespace dradevex.gui {
    /// <summary>
    ///     Provides two FileExplorer and copy buttons.
    /// </summary>
    /// <remarks>
    ///     The Controls LocalFileExplorerTree, RemoteFileExplorerTree, LocalFilePath, RemoteFilePath must be set by the
    ///     designer
    /// </remarks>
    public class FileExplorerForm : AmForm {
        private IContainer components;
        private SplitContainer splitContainer1;
        private FileExplorerTree LocalFileExplorerTree;
        private FileExplorerTree RemoteFileExplorerTree;
        private Button btn_left;
        private Button btn_right;
        private dradevex.MobilephoneGroupBox mobilephoneGroupBox1;
        private dradevex.ApemapDriveComboEx apemapDriveComboEx1;

        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.mobilephoneGroupBox1 = new dradevex.MobilephoneGroupBox();
            this.LocalFileExplorerTree = new dradevex.gui.FileExplorerTree();
            this.apemapDriveComboEx1 = new dradevex.ApemapDriveComboEx();
            this.btn_right = new System.Windows.Forms.Button();
            this.btn_left = new System.Windows.Forms.Button();
            this.RemoteFileExplorerTree = new dradevex.gui.FileExplorerTree();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(6, 4);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.mobilephoneGroupBox1);
            this.splitContainer1.Panel1.Controls.Add(this.LocalFileExplorerTree);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.apemapDriveComboEx1);
            this.splitContainer1.Panel2.Controls.Add(this.btn_right);
            this.splitContainer1.Panel2.Controls.Add(this.btn_left);
            this.splitContainer1.Panel2.Controls.Add(this.RemoteFileExplorerTree);
            this.splitContainer1.Size = new System.Drawing.Size(917, 428);
            this.splitContainer1.SplitterDistance = 440;
            this.splitContainer1.TabIndex = 3;
            // 
            // mobilephoneGroupBox1
            // 
            this.mobilephoneGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mobilephoneGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.mobilephoneGroupBox1.Name = "mobilephoneGroupBox1";
            this.mobilephoneGroupBox1.Size = new System.Drawing.Size(440, 92);
            this.mobilephoneGroupBox1.TabIndex = 2;
            this.mobilephoneGroupBox1.TabStop = false;
            this.mobilephoneGroupBox1.Text = "Telefon";
            // 
            // LocalFileExplorerTree
            // 
            this.LocalFileExplorerTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LocalFileExplorerTree.BackColor = System.Drawing.Color.DimGray;
            this.LocalFileExplorerTree.CaptionText = "Lokal";
            this.LocalFileExplorerTree.DataSource = null;
            this.LocalFileExplorerTree.FileToSelect = null;
            this.LocalFileExplorerTree.IconSource = null;
            this.LocalFileExplorerTree.Location = new System.Drawing.Point(0, 98);
            this.LocalFileExplorerTree.Name = "LocalFileExplorerTree";
            this.LocalFileExplorerTree.ProcessEntryFilter = null;
            this.LocalFileExplorerTree.ShowFiles = false;
            this.LocalFileExplorerTree.Size = new System.Drawing.Size(440, 330);
            this.LocalFileExplorerTree.TabIndex = 1;
            this.LocalFileExplorerTree.Load += new System.EventHandler(this.LocalFileExplorerTree_Load);
            // 
            // apemapDriveComboEx1
            // 
            this.apemapDriveComboEx1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.apemapDriveComboEx1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.apemapDriveComboEx1.CurrentDeviceChanged = null;
            this.apemapDriveComboEx1.EnabledConnectionModes = dradevex.ApemapDriveComboEx.ConnectionModeTypes.Wired;
            this.apemapDriveComboEx1.FillMode = dradevex.ApemapDriveManagement.SearchMode.eNavbr;
            this.apemapDriveComboEx1.Location = new System.Drawing.Point(32, 7);
            this.apemapDriveComboEx1.Name = "apemapDriveComboEx1";
            this.apemapDriveComboEx1.Size = new System.Drawing.Size(440, 85);
            this.apemapDriveComboEx1.TabIndex = 5;
            // 
            // btn_right
            // 
            this.btn_right.FlatAppearance.BorderSize = 0;
            this.btn_right.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_right.Image = global::zaltalin.Properties.Resources.icon_10;
            this.btn_right.Location = new System.Drawing.Point(0, 186);
            this.btn_right.Name = "btn_right";
            this.btn_right.Size = new System.Drawing.Size(27, 55);
            this.btn_right.TabIndex = 4;
            this.btn_right.UseVisualStyleBackColor = true;
            this.btn_right.Click += new System.EventHandler(this.btn_right_Click);
            // 
            // btn_left
            // 
            this.btn_left.FlatAppearance.BorderSize = 0;
            this.btn_left.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_left.Image = global::zaltalin.Properties.Resources.icon_11;
            this.btn_left.Location = new System.Drawing.Point(0, 247);
            this.btn_left.Name = "btn_left";
            this.btn_left.Size = new System.Drawing.Size(27, 55);
            this.btn_left.TabIndex = 3;
            this.btn_left.UseVisualStyleBackColor = true;
            this.btn_left.Click += new System.EventHandler(this.btn_left_Click);
            // 
            // RemoteFileExplorerTree
            // 
            this.RemoteFileExplorerTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RemoteFileExplorerTree.BackColor = System.Drawing.Color.DimGray;
            this.RemoteFileExplorerTree.CaptionText = "Handy";
            this.RemoteFileExplorerTree.DataSource = null;
            this.RemoteFileExplorerTree.FileToSelect = null;
            this.RemoteFileExplorerTree.IconSource = null;
            this.RemoteFileExplorerTree.Location = new System.Drawing.Point(32, 98);
            this.RemoteFileExplorerTree.Name = "RemoteFileExplorerTree";
            this.RemoteFileExplorerTree.ProcessEntryFilter = null;
            this.RemoteFileExplorerTree.ShowFiles = false;
            this.RemoteFileExplorerTree.Size = new System.Drawing.Size(440, 330);
            this.RemoteFileExplorerTree.TabIndex = 2;
            // 
            // FileExplorerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(935, 440);
            this.Controls.Add(this.splitContainer1);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FileExplorerForm";
            this.Text = "FileExplorerForm";
            this.Load += new System.EventHandler(this.FileExplorerForm_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Strategy

        public IFileExplorerFormUsageStrategy UsageStrategy { get; set; }

        #endregion

        #region Constructor

        public FileExplorerForm() {
            InitializeComponent();
            // NoStrategy is a default so that UsageStrategy is never null. The factories' object
            // initializers replace it only after the constructor returns, which works because the
            // lambdas below read UsageStrategy when they run, not when they are created.
            UsageStrategy = new NoStrategy();

            // workaround / Render probleme im Designer. Ohne Log Korrektur. Trotzdem: nicht gut.
            if (ImageManager.IsDesignTime()) return;

            // automatically local file types
            LocalFileExplorerTree.ShowFiles = true;
            mobilephoneGroupBox1.PhoneSelected = dev => {
                // The phone's "connectionmodes" capability is converted to an int and cast
                // directly to ConnectionModeTypes, so its numbers must match that enum.
                this.apemapDriveComboEx1.EnabledConnectionModes = (dradevex.ApemapDriveComboEx.ConnectionModeTypes)ConvertEx.ToInt32(dev.getCapability("connectionmodes"));
            };

            apemapDriveComboEx1.CurrentDeviceChanged = dev => {
                // A null device clears the remote tree instead of creating a direct-access source
                // for it.
                if (dev == null) {
                    RemoteFileExplorerTree.DataSource = null;
                    return;
                }
                RemoteFileExplorerTree.DataSource = dev.createDirectAccess(UsageStrategy.getRemoteRoot());
            };


            // Runs after both handlers are assigned, so any callback it triggers reaches them.
            mobilephoneGroupBox1.loadFromIni();
        }

        #endregion

        #region GUI Events

        /// <summary>
        /// Strategy setup happens here rather than in the constructor because the factory methods
        /// assign UsageStrategy only after construction.
        /// </summary>
        private void FileExplorerForm_Load(object sender, EventArgs e) {
            UsageStrategy.ConfigureLocalTree(LocalFileExplorerTree);
            UsageStrategy.ConfigureRemoteTree(RemoteFileExplorerTree);

            // Daten-Wurzel setzen; nicht mehr im UI-Designer darstellbar
            var localAccess = new DiskFileAccess(UsageStrategy.getLocalRoot());
            LocalFileExplorerTree.FileToSelect = UsageStrategy.getLocalFileToSelect();
            LocalFileExplorerTree.OrderBy = UsageStrategy.sortEntriesLocal;
            LocalFileExplorerTree.DataSource = localAccess;

            RemoteFileExplorerTree.OrderBy = UsageStrategy.sortEntriesRemote;

            // Location Changes -> reload data source
            UsageStrategy.LocalChanged += () => LocalFileExplorerTree.reloadDataSource();
            UsageStrategy.RemoteChanged += () => RemoteFileExplorerTree.reloadDataSource();
        }

        private void btn_right_Click(object sender, EventArgs e) {
            try
            {
                // Any exception from the transfer is caught, and only its message is shown to the
                // user; it is not rethrown.
                LocalFileExplorerTree.transferTo(RemoteFileExplorerTree);
            }
            catch (Exception ex)
                {
                Log.logErrorUi(ex.Message);
            }
        }

        private void btn_left_Click(object sender, EventArgs e) {
            try
            {
                    RemoteFileExplorerTree.transferTo(LocalFileExplorerTree);
            }
            catch (Exception ex)
            {
                Log.logErrorUi(ex.Message);
            }    
        }

        #endregion

        public static FileExplorerForm CreateTrackTransferForm() => CreateTrackTransferForm(null);

        public static FileExplorerForm CreateTrackTransferForm(string trackFileName) {
            return new FileExplorerForm() {Text = "Tracks übertragen", UsageStrategy = new TrackTransferStrategy(trackFileName)};
        }

        public static FileExplorerForm CreateFileTransferForm() {
            return new FileExplorerForm() {Text = "Dateien übertragen/verwalten", UsageStrategy = new FileTransferStrategy()};
        }

        private void LocalFileExplorerTree_Load(object sender, EventArgs e) {
            
        }
    }
}

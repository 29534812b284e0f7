namespace ralnoVan.sync
{
    partial class FileSyncClientProgressWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileSyncClientProgressWindow));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.title = new System.Windows.Forms.Label();
            this.info1 = new System.Windows.Forms.Label();
            this.info2 = new System.Windows.Forms.Label();
            this.percent = new System.Windows.Forms.Label();
            this.minimizeButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(13, 13);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // title
            // 
            this.title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.title.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.title.ForeColor = System.Drawing.Color.White;
            this.title.Location = new System.Drawing.Point(53, 13);
            this.title.Name = "title";
            this.title.Size = new System.Drawing.Size(304, 32);
            this.title.TabIndex = 1;
            this.title.Text = "ape@map - Sync Overlays";
            this.title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // info1
            // 
            this.info1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.info1.ForeColor = System.Drawing.Color.White;
            this.info1.Location = new System.Drawing.Point(54, 50);
            this.info1.Name = "info1";
            this.info1.Size = new System.Drawing.Size(253, 19);
            this.info1.TabIndex = 2;
            this.info1.Text = "Schicke: maps/Österreich";
            this.info1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // info2
            // 
            this.info2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.info2.ForeColor = System.Drawing.Color.Red;
            this.info2.Location = new System.Drawing.Point(54, 70);
            this.info2.Name = "info2";
            this.info2.Size = new System.Drawing.Size(253, 38);
            this.info2.TabIndex = 3;
            this.info2.Text = "FEHLER: fdfdfdf";
            this.info2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // percent
            // 
            this.percent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.percent.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.percent.ForeColor = System.Drawing.Color.White;
            this.percent.Location = new System.Drawing.Point(308, 54);
            this.percent.Name = "percent";
            this.percent.Size = new System.Drawing.Size(60, 43);
            this.percent.TabIndex = 4;
            this.percent.Text = "98%";
            this.percent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.percent.Visible = false;
            // 
            // minimizeButton
            // 
            this.minimizeButton.BackColor = System.Drawing.Color.Black;
            this.minimizeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.minimizeButton.ForeColor = System.Drawing.Color.White;
            this.minimizeButton.Location = new System.Drawing.Point(286, 3);
            this.minimizeButton.Name = "minimizeButton";
            this.minimizeButton.Size = new System.Drawing.Size(74, 21);
            this.minimizeButton.TabIndex = 5;
            this.minimizeButton.Text = "Ausblenden";
            this.minimizeButton.UseVisualStyleBackColor = false;
            this.minimizeButton.Visible = false;
            this.minimizeButton.Click += new System.EventHandler(this.minimizeButton_Click);
            // 
            // FileSyncClientProgressWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.minimizeButton);
            this.Controls.Add(this.percent);
            this.Controls.Add(this.info2);
            this.Controls.Add(this.info1);
            this.Controls.Add(this.title);
            this.Controls.Add(this.pictureBox1);
            this.Name = "FileSyncClientProgressWindow";
            this.Size = new System.Drawing.Size(368, 108);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label title;
        private System.Windows.Forms.Label info1;
        private System.Windows.Forms.Label info2;
        private System.Windows.Forms.Label percent;
        private System.Windows.Forms.Button minimizeButton;
    }
}

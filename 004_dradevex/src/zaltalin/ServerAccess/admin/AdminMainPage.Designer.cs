namespace zaltalin.ServerAccess.admin
{
	partial class AdminMainPage
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing && session != null)
			{
				session.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form-Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.licenseserver = new System.Windows.Forms.Button();
            this.componentsBtn = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.Connect = new System.Windows.Forms.Button();
            this.serverSettings = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // licenseserver
            // 
            this.licenseserver.Location = new System.Drawing.Point(4, 40);
            this.licenseserver.Name = "licenseserver";
            this.licenseserver.Size = new System.Drawing.Size(187, 36);
            this.licenseserver.TabIndex = 0;
            this.licenseserver.Text = "LizenServer";
            this.licenseserver.UseVisualStyleBackColor = true;
            this.licenseserver.Click += new System.EventHandler(this.licenseserver_Click);
            // 
            // componentsBtn
            // 
            this.componentsBtn.Location = new System.Drawing.Point(4, 82);
            this.componentsBtn.Name = "componentsBtn";
            this.componentsBtn.Size = new System.Drawing.Size(187, 36);
            this.componentsBtn.TabIndex = 1;
            this.componentsBtn.Text = "Components";
            this.componentsBtn.UseVisualStyleBackColor = true;
            this.componentsBtn.Click += new System.EventHandler(this.componentsBtn_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(153, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(38, 22);
            this.button1.TabIndex = 2;
            this.button1.Text = "top";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // Connect
            // 
            this.Connect.Location = new System.Drawing.Point(4, 12);
            this.Connect.Name = "Connect";
            this.Connect.Size = new System.Drawing.Size(97, 22);
            this.Connect.TabIndex = 3;
            this.Connect.Text = "Connect";
            this.Connect.UseVisualStyleBackColor = true;
            this.Connect.Click += new System.EventHandler(this.Connect_Click);
            // 
            // serverSettings
            // 
            this.serverSettings.Location = new System.Drawing.Point(101, 12);
            this.serverSettings.Name = "serverSettings";
            this.serverSettings.Size = new System.Drawing.Size(38, 22);
            this.serverSettings.TabIndex = 4;
            this.serverSettings.Text = "...";
            this.serverSettings.UseVisualStyleBackColor = true;
            this.serverSettings.Click += new System.EventHandler(this.serverSettings_Click);
            // 
            // AdminMainPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(193, 128);
            this.Controls.Add(this.serverSettings);
            this.Controls.Add(this.Connect);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.componentsBtn);
            this.Controls.Add(this.licenseserver);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdminMainPage";
            this.Text = "AdminMainPage";
            this.Load += new System.EventHandler(this.AdminMainPage_Load);
            this.ResumeLayout(false);

		}

		#endregion

        private System.Windows.Forms.Button licenseserver;
        private System.Windows.Forms.Button componentsBtn;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button Connect;
        private System.Windows.Forms.Button serverSettings;
	}
}

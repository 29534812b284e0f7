namespace javax.microedition.lcdui.impl
{
    partial class J2meFrame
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

        private void InitializeComponent()
        {
            this.panel = new System.Windows.Forms.Panel();
            this.SeparatorLine = new System.Windows.Forms.Label();
            this.commandBar = new CommandBar();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.BackColor = System.Drawing.SystemColors.Control;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(357, 112);
            this.panel.TabIndex = 0;
            // 
            // SeparatorLine
            // 
            this.SeparatorLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SeparatorLine.BackColor = System.Drawing.SystemColors.Control;
            this.SeparatorLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SeparatorLine.Location = new System.Drawing.Point(3, 114);
            this.SeparatorLine.Name = "SeparatorLine";
            this.SeparatorLine.Size = new System.Drawing.Size(352, 2);
            this.SeparatorLine.TabIndex = 2;
            this.SeparatorLine.Text = "label1";
            // 
            // commandBar
            // 
            this.commandBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.commandBar.Location = new System.Drawing.Point(0, 118);
            this.commandBar.Name = "commandBar";
            this.commandBar.Size = new System.Drawing.Size(358, 32);
            this.commandBar.TabIndex = 1;
            // 
            // J2meFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SeparatorLine);
            this.Controls.Add(this.commandBar);
            this.Controls.Add(this.panel);
            this.Name = "J2meFrame";
            this.Size = new System.Drawing.Size(358, 150);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel;
        private CommandBar commandBar;
        private System.Windows.Forms.Label SeparatorLine;
    }
}

using System.Drawing;
namespace zaltalin.Gui.property {

	partial class PropertyGroup {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.label1 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.LabelContent = new System.Windows.Forms.Panel();
			this.Content = new System.Windows.Forms.Panel();
			this.BtnDelete = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.DimGray;
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(2, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(435, 18);
			this.label1.TabIndex = 6;
			this.label1.Text = "label1";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(233)))), ((int)(((byte)(216)))));
			this.panel1.Controls.Add(this.LabelContent);
			this.panel1.Controls.Add(this.Content);
			this.panel1.Location = new System.Drawing.Point(1, 18);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(485, 242);
			this.panel1.TabIndex = 7;
			// 
            // LabelContent
            // 
			this.LabelContent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(233)))), ((int)(((byte)(216)))));
			this.LabelContent.Location = new System.Drawing.Point(0, 0);
			this.LabelContent.Name = "LabelContent";
			this.LabelContent.Size = new System.Drawing.Size(20, 176);
            this.LabelContent.TabIndex = 7;
			// 
			// Content
			// 
			this.Content.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(233)))), ((int)(((byte)(216)))));
			this.Content.Location = new System.Drawing.Point(20, 0);
			this.Content.Name = "Content";
			this.Content.Size = new System.Drawing.Size(465, 176);
			this.Content.TabIndex = 6;
			// 
			// BtnDelete
			// 
			this.BtnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.BtnDelete.ForeColor = System.Drawing.Color.White;
			this.BtnDelete.Location = new System.Drawing.Point(468, 0);
			this.BtnDelete.Name = "BtnDelete";
			this.BtnDelete.Size = new System.Drawing.Size(18, 18);
			this.BtnDelete.TabIndex = 8;
			this.BtnDelete.Text = "X";
			this.BtnDelete.UseVisualStyleBackColor = true;
			// 
			// PropertyGroup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.DimGray;
			this.Controls.Add(this.BtnDelete);
			this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Name = "PropertyGroup";
			this.Size = new System.Drawing.Size(487, 261);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel LabelContent;
        private System.Windows.Forms.Panel Content;
        private System.Windows.Forms.Button BtnDelete;
    }
}

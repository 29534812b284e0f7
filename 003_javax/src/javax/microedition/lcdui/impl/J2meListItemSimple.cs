/*
 * A one-line selectable list row made of an image and a text label, drawn in the system highlight
 * colours when selected. Mouse-down handlers are attached to the control and its children after
 * InitializeComponent, so pressing anywhere selects the row. The row has no description line:
 * Description returns null, so callers must check for it.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace javax.microedition.lcdui.impl
{
    public class J2meListItemSimple : SelectableUserControl, IJ2meListItem, IJ2meSelectable
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox image;
        private System.Windows.Forms.Label label;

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
            this.image = new System.Windows.Forms.PictureBox();
            this.label = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.image)).BeginInit();
            this.SuspendLayout();
            // 
            // image
            // 
            this.image.Location = new System.Drawing.Point(2, 2);
            this.image.Name = "image";
            this.image.Size = new System.Drawing.Size(32, 32);
            this.image.TabIndex = 0;
            this.image.TabStop = false;
            // 
            // label
            // 
            this.label.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label.Location = new System.Drawing.Point(38, 2);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(229, 32);
            this.label.TabIndex = 1;
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // J2meListItemSimple
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label);
            this.Controls.Add(this.image);
            this.Name = "J2meListItemSimple";
            this.Size = new System.Drawing.Size(272, 36);
            ((System.ComponentModel.ISupportInitialize)(this.image)).EndInit();
            this.ResumeLayout(false);
        }

        public J2meListItemSimple()
        {
            this.InitializeComponent();
            // This runs after InitializeComponent so the image and label receive the handlers too.
            this.attachMouseDownRecursive(this);
            this.ClickedRecursive += target => this.Selected = true;
        }

        public override bool Selected
        {
            get { return base.Selected; }
            set
            {
                base.Selected = value;
                // Selection cannot be disabled here, and the image keeps its own background.
                this.BackColor = value ? SystemColors.Highlight : SystemColors.Control;
                this.label.ForeColor = value ? SystemColors.HighlightText : SystemColors.ControlText;
            }
        }

        public PictureBox Image
        {
            get
            {
                return this.image;
            }

        }

        public Label ListText
        {
            get
            {
                return this.label;
            }

        }

        public Label Description
        {
            get
            {
                return null;
            }

        }
    }
}

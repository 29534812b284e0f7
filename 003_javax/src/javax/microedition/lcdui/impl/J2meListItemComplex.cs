/*
 * A selectable list row made of a 32-pixel image, a main text label and a smaller description
 * line. Mouse-down handlers are attached to the control and to every child that exists after
 * InitializeComponent, so pressing anywhere in the row selects it. Selecting paints the row and
 * all three parts in one highlight colour, and deselecting paints them white. While
 * DisableSelection is set, the Selected setter ignores every change.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace javax.microedition.lcdui.impl
{
    public class J2meListItemComplex : SelectableUserControl, IJ2meListItem, IJ2meSelectable
    {
        private ToolTip mToolTipImage;
        private ToolTip mToolTipLabel;
        private ToolTip mToolTipDescription;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox image;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.Label description;

        public J2meListItemComplex()
        {
            this.InitializeComponent();

            // This must follow InitializeComponent, because only the children that exist at this
            // point receive the handlers.
            this.attachMouseDownRecursive(this);

            // by default we will mark a list item as selected when the user clicks it
            this.ClickedRecursive += target => this.Selected = true;
            // Setting false right away runs the setter's colouring, which replaces the designer's
            // label, description and background colours with white.
            this.Selected = false;
        }

        /// <summary>
        /// The tooltips are created on the first call and then reused, so later calls only change
        /// the text shown over all three parts.
        /// </summary>
        public void setTooltipInfo(string info)
        {
            if (this.mToolTipImage == null)
                this.mToolTipImage = this.createToolTip();

            if (this.mToolTipLabel == null)
                this.mToolTipLabel = this.createToolTip();

            if (this.mToolTipDescription == null)
                this.mToolTipDescription = this.createToolTip();

            this.mToolTipImage.SetToolTip(this.image, info);
            this.mToolTipLabel.SetToolTip(this.label, info);
            this.mToolTipDescription.SetToolTip(this.description, info);
        }

        private ToolTip createToolTip()
        {
            return new ToolTip()
                       {
                           IsBalloon = true,
                           ToolTipIcon = ToolTipIcon.Info,
                           ToolTipTitle = "Info",
                           ReshowDelay = 100
                       };
        }

        public bool DisableSelection { get; set; }

        public override bool Selected
        {
            get
            {
                return base.Selected;
            }

            set
            {
                // While this is true, neither the stored state nor the colours change.
                if (this.DisableSelection)
                {
                    return;
                }

                base.Selected = value;

                var selectedColor = System.Drawing.Color.FromArgb(255, 157, 255, 60);
                var unselColor = System.Drawing.Color.White;

                // All four parts share one colour so the row reads as a single block.
                var c = value ? selectedColor : unselColor;
                this.BackColor = c;
                this.ListText.BackColor = c;
                this.Description.BackColor = c;
                this.Image.BackColor = c;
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
                return this.description;
            }
        }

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
            this.description = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.image)).BeginInit();
            this.SuspendLayout();
            // 
            // image
            // 
            this.image.BackColor = System.Drawing.Color.White;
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
            this.label.BackColor = System.Drawing.Color.GreenYellow;
            this.label.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label.Location = new System.Drawing.Point(38, 2);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(229, 26);
            this.label.TabIndex = 1;
            this.label.Text = "Trailbook Vollversion";
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // description
            // 
            this.description.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.description.BackColor = System.Drawing.Color.Yellow;
            this.description.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.description.Location = new System.Drawing.Point(38, 29);
            this.description.Name = "description";
            this.description.Size = new System.Drawing.Size(229, 15);
            this.description.TabIndex = 2;
            // 
            // J2meListItemComplex
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.Controls.Add(this.description);
            this.Controls.Add(this.label);
            this.Controls.Add(this.image);
            this.Name = "J2meListItemComplex";
            this.Size = new System.Drawing.Size(272, 47);
            ((System.ComponentModel.ISupportInitialize)(this.image)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

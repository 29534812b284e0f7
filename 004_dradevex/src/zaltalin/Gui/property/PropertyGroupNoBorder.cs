/*
 * Stacks caller-supplied controls top to bottom inside an inner panel, with each new one placed
 * five pixels below the last. After each addition it grows the inner panel and its own client
 * height to fit. Resizing the control widens the inner panel and every stacked control to match.
 * AutoScroll shows scrollbars when the content overflows. getPropertyName builds a dotted name
 * from the parent name when meta info is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using dradevex;

namespace zaltalin.Gui.property
{
    public class PropertyGroupNoBorder : UserControl, IPropertyGetName
    {
        private const int xOffsetLeft=0, xOffsetRight=10, yDistance=5;
        private const int SpaceBetweenRows = 5;

        private System.ComponentModel.IContainer components;
        private Panel Content;

        public MetaPropertyInfo MetaPropertyInfo { get; set; }

        public PropertyGroupNoBorder()
        {
            InitializeComponent();

            // Widths follow the outer control and leave xOffsetRight pixels free at the right of
            // each row, while heights stay unchanged.
            ClientSizeChanged += delegate(object a, EventArgs b)
            {
                Content.Size = new Size(this.ClientRectangle.Width - Content.Location.X, Content.Height);

                foreach (Control c in Content.Controls)
                    c.Size = new Size(Content.ClientSize.Width - xOffsetRight, c.Height);
            };

            AutoScroll = true;
        }

        private Control LastControl
        {
            get
            {
                if (Content.Controls.Count == 0) return null;
                return Content.Controls[Content.Controls.Count - 1];
            }
        }

        /// <summary>
        /// With no controls the first row starts at 5, and after a control at Y=5 with height 20
        /// the next row starts at 30.
        /// </summary>
        private int NextYLocation
        {
            get
            {
                Control c = LastControl;
                if (c != null) return c.Location.Y + c.Height+ SpaceBetweenRows;
                else return SpaceBetweenRows;
            }
        }

        public void addControl(string labelText, Control control)
        {
            control.Location = new Point(xOffsetLeft, NextYLocation);
            Content.Controls.Add(control); 
            
            Label l = new Label() { Text = labelText };
            int wL = l.Width;

            // This is read after the add, so the height covers the new control plus one gap below
            // it.
            Content.Height = NextYLocation;

            ClientSize = new Size(ClientSize.Width ,Content.Height+SpaceBetweenRows);
        }

        public string getPropertyName(string parentName)
        {
            // With Name "Zoom" and parent "map" this gives "map.Zoom", and without meta info it
            // gives null.
            if (MetaPropertyInfo != null) return parentName + "." + MetaPropertyInfo.Name;
            return null;
        }

        #region Vom Designer generierter Code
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
            this.Content = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // Content
            // 
            this.Content.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(233)))), ((int)(((byte)(216)))));
            this.Content.Location = new System.Drawing.Point(0, 0);
            this.Content.Name = "Content";
            this.Content.Size = new System.Drawing.Size(487, 176);
            this.Content.TabIndex = 6;
            // 
            // PropertyGroupNoBorder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(233)))), ((int)(((byte)(216)))));
            this.Controls.Add(this.Content);
            this.Name = "PropertyGroupNoBorder";
            this.Size = new System.Drawing.Size(487, 261);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

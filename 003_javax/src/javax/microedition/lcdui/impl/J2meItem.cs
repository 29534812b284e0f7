/*
 * A WinForms control that shows one child control under an optional caption label, with an
 * optional button on the right. Layout is shifted by hand: hiding the label moves the panel and
 * button up by the label's height and shrinks the control, while showing the button narrows the
 * panel by a width measured in the constructor. Both toggles return early when the state already
 * matches, so each shift happens once per real change. The button starts hidden, and enableButton
 * with a callback shows it and routes its clicks to that callback.
 */
using System;
using System.Windows.Forms;

namespace javax.microedition.lcdui.impl
{
    public class J2meItem : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.Panel container;
        private System.Windows.Forms.Button button;

        /// <summary>
        /// This is the gap from the panel's right edge to the button's right edge, less 3; with the
        /// designer layout that is 399+24-(0+393)-3 = 27.
        /// </summary>
        int ButtonSpaceHorizontal;
        Action buttonClicked;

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
            this.label = new System.Windows.Forms.Label();
            this.container = new System.Windows.Forms.Panel();
            this.button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label.BackColor = System.Drawing.SystemColors.Control;
            this.label.Location = new System.Drawing.Point(3, 0);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(417, 18);
            this.label.TabIndex = 0;
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // container
            // 
            this.container.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.container.Location = new System.Drawing.Point(0, 18);
            this.container.Name = "container";
            this.container.Size = new System.Drawing.Size(393, 20);
            this.container.TabIndex = 1;
            this.container.Paint += new System.Windows.Forms.PaintEventHandler(this.container_Paint);
            // 
            // button
            // 
            this.button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button.Location = new System.Drawing.Point(399, 18);
            this.button.Name = "button";
            this.button.Size = new System.Drawing.Size(24, 20);
            this.button.TabIndex = 2;
            this.button.Text = ">";
            this.button.UseVisualStyleBackColor = true;
            this.button.Click += new System.EventHandler(this.button_Click);
            // 
            // J2meItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button);
            this.Controls.Add(this.container);
            this.Controls.Add(this.label);
            this.Name = "J2meItem";
            this.Size = new System.Drawing.Size(423, 38);
            this.ResumeLayout(false);
        }

        public J2meItem( Control child)
        {
            InitializeComponent();

            // calculate size for content by substracting the button size
            ButtonSpaceHorizontal = button.Location.X + button.Width - (container.Location.X + container.Width) - 3;

            // disable the button by default
            enableButton(false);

            if( child != null )
            {
                this.setChild(child);
            }
        }

        public J2meItem()
            : this(null)
        {
            
        }

        public bool EnableLabel 
        { 
            get
            {
                return this.Label.Enabled;
            }
            set
            {
                this.enableLabel(value);
            }
        }
        private void enableLabel(bool f)
        {
            if (this.Label.Enabled == f) return;

            this.Label.Enabled = f;
            this.Label.Visible = f;

            // Showing the label pushes the panel and button down by its height and grows the
            // control to match; hiding the label reverses all three changes.
            if (f == true)
            {
                this.Panel.Location = new System.Drawing.Point(this.Panel.Location.X, this.Panel.Location.Y + this.Label.Height);
                this.button.Location = new System.Drawing.Point(this.button.Location.X, this.button.Location.Y + this.Label.Height);
                this.Height += this.Label.Height;
            }
            else
            {
                this.Panel.Location = new System.Drawing.Point(this.Panel.Location.X, this.Panel.Location.Y - this.Label.Height);
                this.button.Location = new System.Drawing.Point(this.button.Location.X, this.button.Location.Y - this.Label.Height);
                this.Height -= this.Label.Height;
            }
        }

        public void enableButton(String text, Action clicked)
        {
            this.buttonClicked = clicked;

            if( text != null )
            {
                this.button.Text = text;
            }

            // A null callback hides the button, but any text that was given is still applied.
            this.enableButton(clicked != null);
        }

        private void enableButton(bool f)
        {
            if (this.button.Enabled == f) return;

            this.button.Enabled = f;
            this.button.Visible = f;

            // The button is enabled by default, so the constructor's enableButton(false) widens
            // the panel from 393 to 420; enabling the button later takes it back to 393.
            if (f == true)
            {
                this.Panel.Width -= this.ButtonSpaceHorizontal;
            }
            else
            {
                this.Panel.Width += this.ButtonSpaceHorizontal;
            }
        }

        public Label Label
        {
            get
            {
                return this.label;
            }
        }

        private Panel Panel
        {
            get
            {
                return this.container;
            }
        }

        public void setChild(Control child)
        {
            // The child fills the panel and any previous child is removed first, so the item holds
            // one child at a time.
            child.Dock = DockStyle.Fill;
            Panel.Controls.Clear();
            Panel.Controls.Add(child);
        }

        private void container_Paint(object sender, PaintEventArgs e)
        {
        }

		private void button_Click(object sender, EventArgs e)
		{
			// A click does nothing while no callback is set.
			if (this.buttonClicked != null)
				this.buttonClicked.Invoke();
		}
    }
}

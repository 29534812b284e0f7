/*
 * Shows a busy indicator centered over a parent control: an image, a text label and an optional
 * progress bar on a black rounded rectangle. me() hands out one shared instance and creates a new
 * one after the old one is disposed. Show detaches any earlier placement and starts a one-shot 200
 * ms timer. The timer's callback runs on the parent's UI thread, sizes and centers the view, and
 * adds it to the parent. Hide cancels a pending timer and detaches the view, and the isShown flag
 * stops a callback that comes after Hide from attaching it. setString and setProgress update the
 * label and bar from any thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

namespace javax.microedition.lcdui.impl
{
    /// <summary>
    /// Activity indicator control that is shown centered on a parent control.
    /// </summary>
    public class ActivityIndicatorView : UserControl
    {
        /// <summary>
        /// Timer that is used at the start of opening so that the window can load first before the indicator opens.
        /// </summary>
        private System.Threading.Timer timer;
        /// <summary>
        /// The field is set when the type loads, so in me() the disposed check is the usual path to
        /// a new instance.
        /// </summary>
        private static ActivityIndicatorView Instance = new ActivityIndicatorView();

        public static ActivityIndicatorView me()
        {
            // A disposed control cannot be shown again, so a fresh instance replaces it.
            if ((Instance != null) && Instance.IsDisposed)
            {
                Instance = new ActivityIndicatorView();
            }
            if (Instance == null)
            {
                lock (typeof(ActivityIndicatorView))
                {
                    if (Instance == null)
                    {
                        Instance = new ActivityIndicatorView();
                    }
                }
            }
            return Instance;
        }

        private bool isShown = false;

        /// <summary>
        /// Constructor to enable transparency.
        /// </summary>
        private ActivityIndicatorView()
        {
            this.InitializeComponent();
            // Alpha 0 hides the default back color until Show copies the parent's BackColor just
            // before attaching.
            this.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0); //needed to set alpha to 0 so as to not see typical control back color.
        }

        /// <summary>
        /// Show the indicator. A timer is started to allow time for the parent to display first.
        /// This will make the indicator to be located at the center parent control regardless of any placement of the control on the parent.
        /// </summary>
        public void Show(Control parent, String title)
        {
            if (parent == null)
            {
                throw new Exception("parent must not be null!");
            }

            // Hide first cancels any earlier pending timer and detaches the view, so two Show
            // calls leave one timer and one placement.
            Hide();

            isShown = true;

            progressBar1.Visible = false;

                // The timer fires once on a thread-pool thread after 200 ms, because a period of 0
                // means no repeat, so the work inside is dispatched to the parent's thread.
                this.timer = new System.Threading.Timer((Object a) =>
                {
                    Action act = () =>
                    {
                        try
                        {
                            try
                            {
                                // Once the timer has fired it disposes itself and clears the
                                // field, so Hide finds no pending timer.
                                if (timer != null)
                                    timer.Dispose();
                            }
                            catch (System.Exception)
                            {
                            }
                            
                            timer = null;

                            int maxWidth = 286;
                            int maxHeight = 78;

                        // Parents narrower than 286 pixels get a compact 50x65 box; wider ones get
                        // the full 286x78 box.
                        if (parent.ClientSize.Width < maxWidth)
                        {
                            this.Width = 50;
                            this.Height = 65;
                        }
                        else
                        {
                            this.Width = maxWidth;
                            this.Height = maxHeight;
                        }

                        //get desired location relative to parent window.
                        int x = 0, y = 0;

                        Rectangle cr = parent.ClientRectangle;

                        // A 600x400 client area and a 286x78 view give x = (600-286)/2 = 157 and y
                        // = (400-78)/2 = 161.
                        x = (cr.Width - this.Width) / 2;
                        y = (parent.ClientRectangle.Height - this.Height) / 2;

                        //set the indicator
                        this.Location = new Point(x, y);
                        label1.Text =  title;
                        // If Hide ran after the timer fired but before this code, isShown is false
                        // and the view is not attached.
                        if(isShown)
                        {
                            this.BackColor = parent.BackColor;
                        // Adding the view to Controls sets its Parent, which is what IsShown
                        // reports.
                        parent.Controls.Add(this);
                        this.BringToFront();
                        }
                            
                    }
                    catch (System.Exception)
                    {
                    }

};
                    
                        // parent.Invoke blocks the timer thread until act has finished on the UI
                        // thread.
                        if(parent.InvokeRequired)
                        {
                            parent.Invoke(act);
                        }   
                        else
                        {
                            act();
                        }
                    
                }, null, 200, 0);
        }

        /// <summary>
        /// Hide the indicator.
        /// </summary>
        public void Hide()
        {
            // Clearing the flag first stops a timer callback that has already started from
            // attaching the view.
            isShown = false;
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }
            try
            {
                if (this.Parent != null)
                {
                    // Removal clears Parent, so IsShown returns false afterwards.
                    this.Parent.Controls.Remove(this);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Return the state of the indicator.
        /// </summary>
        public bool IsShown()
        {
            // True only once the view is attached, so during the 200 ms delay after Show this
            // still returns false.
            return this.Parent != null;
        }

        /// <summary>
        /// Paint the activity view.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;

            g.SmoothingMode = SmoothingMode.HighQuality;

            //draw round rect as image background
            dradevex.gui.GraphicsHelper.FillRoundRect(g, Brushes.Black, 0, 0, this.Width, this.Height, 10);

            // The black rounded rectangle is filled before base.OnPaint, so Paint event handlers
            // draw on top of it.
            base.OnPaint(e);
        }

        public void setString(string str)
        {
            Action act = () =>
            {
                label1.Text = str;
            };

            // Invoke runs the label update synchronously on the control's thread and returns after
            // it finishes.
            if (this.InvokeRequired){
                this.Invoke(act);
                return;
            }

            act();
        }

        public void setProgress(int progr)
        {
            Action act = () =>
            {
                // Show hides the bar, and the first progress update makes it visible again.
                if (!progressBar1.Visible)
                    progressBar1.Visible = true;

                // No Maximum is set on this bar, so it keeps the ProgressBar default range of
                // 0..100, and values outside that range make the setter throw.
                progressBar1.Value = progr;
            };

            if (this.InvokeRequired)
            {
                this.Invoke(act);
                return;
            }

            act();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivityIndicatorView));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(10, 17);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(48, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(223, 54);
            this.label1.TabIndex = 1;
            this.label1.Text = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar1
            // 
            this.progressBar1.BackColor = System.Drawing.Color.Black;
            this.progressBar1.ForeColor = System.Drawing.Color.White;
            this.progressBar1.Location = new System.Drawing.Point(50, 62);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(220, 11);
            this.progressBar1.Step = 1;
            this.progressBar1.TabIndex = 2;
            this.progressBar1.Visible = false;
            // 
            // ActivityIndicatorView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Name = "ActivityIndicatorView";
            this.Size = new System.Drawing.Size(279, 78);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private PictureBox pictureBox1;
        private Label label1;
        private ProgressBar progressBar1;

        #endregion
    }
}

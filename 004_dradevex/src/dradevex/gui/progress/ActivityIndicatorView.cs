/*
 * Shows one shared busy overlay, with an icon, a label and an optional progress bar, centred on a
 * parent control. Show waits 200 ms on a one-shot thread-pool timer, then marshals onto the
 * parent's UI thread to add the overlay. Hide disposes that timer, clears isShown so a pending
 * insertion is skipped, and detaches the overlay. setString and setProgress marshal to the UI
 * thread when called from elsewhere. me() builds a new instance once the old one has been
 * disposed.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using dradevex;

namespace dradevex.gui.progress
{
    public class ActivityIndicatorView : UserControl , IGuiProgress
    {
        /// <summary>
        /// Created eagerly, so me() normally replaces it only after it has been disposed, for
        /// example along with a parent that still contained it.
        /// </summary>
        private static ActivityIndicatorView Instance = new ActivityIndicatorView();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBarEx1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivityIndicatorView));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBarEx1 = new System.Windows.Forms.ProgressBar();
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
            // progressBarEx1
            // 
            this.progressBarEx1.ForeColor = System.Drawing.Color.DarkBlue;
            this.progressBarEx1.Location = new System.Drawing.Point(50, 62);
            this.progressBarEx1.Maximum = 100;
            this.progressBarEx1.Minimum = 0;
            this.progressBarEx1.Name = "progressBarEx1";
            this.progressBarEx1.Size = new System.Drawing.Size(220, 11);
            this.progressBarEx1.TabIndex = 2;
            this.progressBarEx1.Value = 0;
            this.progressBarEx1.BackColor = System.Drawing.Color.Black;
            this.progressBarEx1.Step = 1;
            this.progressBarEx1.Visible = false;
            this.progressBarEx1.ForeColor = System.Drawing.Color.White;
            // 
            // ActivityIndicatorView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.progressBarEx1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Name = "ActivityIndicatorView";
            this.Size = new System.Drawing.Size(286, 78);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        public static ActivityIndicatorView me()
        {
            if (Instance != null && Instance.IsDisposed)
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

        private ActivityIndicatorView()
        {
            InitializeComponent();
            // Fully transparent black; the visible look comes from OnPaint.
            BackColor = Color.FromArgb(0, 0, 0, 0);
        }

        public void Show(Control parent, string title)
        {
            if (parent == null)
            {
                throw new Exception("parent must not be null!");
            }

            // Clearing any earlier pending timer and placement first lets Show be called again
            // while already shown.
            Hide();
            isShown = true;
            progressBarEx1.Visible = false;

            // A due time of 200 ms and a period of 0 make the timer fire once. Work that ends with
            // Hide within 200 ms never puts the overlay on screen.
            timer = new System.Threading.Timer(delegate
            {
                // The timer callback runs on a pool thread, while Controls and Location must be
                // changed on the parent's UI thread.
                parent.Invoke(new Action(() =>
                {
                    try
                    {
                        if (timer != null)
                        {
                            try
                            {
                                timer.Dispose();
                            }
                            catch (Exception)
                            {

                            }
                        }
                        timer = null;

                        // Centres the overlay: with a parent 800 wide and this control 286 wide,
                        // left = 257.
                        int left = (parent.ClientRectangle.Width - Width) / 2;
                        int top = (parent.ClientRectangle.Height - Height) / 2;

                        this.Location = new Point(left, top);
                        label1.Text = title;



                        // Disposing the timer does not stop a callback already queued, so this
                        // flag is checked again before attaching.
                        if (!isShown) return;
                        parent.Controls.Add(this);
                        BringToFront();
                    }
                    catch (Exception e)
                    {
                        // Errors are only logged, because throwing here would surface on the UI
                        // thread's message loop.
                        Log.logErrorNoUi(e.ToString());
                    }
                }));

            }, null, 200, 0);

        }

        private System.Threading.Timer timer;
        private bool isShown;

        public void Hide()
        {
            isShown = false;
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }
            try
            {
                if (Parent != null)
                {
                    Parent.Controls.Remove(this);

                }

            }
            catch (Exception ex)
            {
                Log.logErrorNoUi(ex.ToString());
            }

        }

        /// <summary>
        /// Reports actual attachment rather than isShown, so it stays false during the 200 ms
        /// delay.
        /// </summary>
        public bool IsShown()
        {
            return Parent != null;
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            // The white fill shows only where FillRoundRect leaves gaps. With outlineFade and
            // roundness both 0, the black shape spans the whole control.
            g.FillRectangle(Brushes.White, 0, 0, Width, Height);


            int outlineFade = 0;
            int roundness = 0;

            GraphicsHelper.FillRoundRect(g, Brushes.Black, outlineFade, roundness, Width - 2 * outlineFade, Height - 2 * roundness, 10);

            base.OnPaint(e);
        }


        public void setString(string str)
        {
            Action a = () =>
                {
                    label1.Text = str;
                };

            // Runs directly on the UI thread and uses a blocking Invoke from other threads.
            if (InvokeRequired)
            {
                Invoke(a);
            }
            else
            {
                a.Invoke();
            }


        }

        public void setProgress(int progr)
        {
            Action a = () =>
                {
                    // The bar appears on the first setProgress call after Show, which hides it
                    // again.
                    if (!progressBarEx1.Visible)
                    {
                        progressBarEx1.Visible = true;
                    }
                    // The value must lie within 0–100 (Minimum and Maximum); ProgressBar throws
                    // ArgumentOutOfRangeException otherwise.
                    progressBarEx1.Value = progr;
                };

            if (InvokeRequired)
            {
                Invoke(a);
            }
            else
            {
                a.Invoke();
            }
        }
    }
}

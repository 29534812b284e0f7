/*
 * Shows Displayables as desktop windows through one shared Display. setCurrent closes the current
 * screen's window and opens a new one owned by MainWindow. Alerts become a modal message box that leaves
 * the current window in place. show and showDialog open windows without closing the old one.
 * prepareForm builds each window and sizes it to the displayable's control, resizing again
 * whenever the displayable calls Changed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;

using javax.microedition.midlet;
using java.lang;
using javax.microedition.lcdui.impl;

namespace javax.microedition.lcdui
{
    public class Display :ObjectJava
    {
        public class DisplayForm : System.Windows.Forms.Form {
            /// <summary>
            /// Offers command keys to the first J2meFrame in the window; a true result consumes the
            /// key, otherwise default handling runs.
            /// </summary>
            protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
                var frame = this.Controls.OfType<J2meFrame>().FirstOrDefault();
                if (frame != null && frame.CmdKeyPressed != null) {
                    var ret = frame.CmdKeyPressed(keyData);
                    if (ret) return ret;
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        public const int COLOR_FOREGROUND = 1;
        public const int COLOR_BACKGROUND = 2;
		static Display mDisplay = new Display();

        public static System.Windows.Forms.Form MainWindow;

		Displayable mCurrent;
		System.Windows.Forms.Form mForm;

        public virtual void setCurrent (Alert alert, Displayable nextDisplayable) {
            // The alert blocks until it is dismissed; then nextDisplayable becomes the current screen.
            setCurrent(alert);
            setCurrent(nextDisplayable);
        }

        public virtual void setCurrent (Displayable displayable) {
            // A displayable that renders itself leaves the current window and mCurrent untouched.
            if (displayable != null && displayable.displayItSelf())
            {
                return;
            }

			var alert = displayable as Alert;
			if (alert != null) {
				// Blocks until the user presses OK; mCurrent is not changed.
				MessageBox.Show (null, alert.MessageText, "Information", MessageBoxButtons.OK);
				return;
			}

			// The current screen's window, not one that show or showDialog opened later.
			var old = mCurrent != null ? mCurrent.Control.FindForm() : null;
			if (old != null) {
				try {
					// Detaching the displayable's control first keeps it from being disposed with
					// the closed window, so it can be shown again.
					old.Controls.Clear();
					old.Close ();
				} catch (System.Exception) {
				}
			}

			if (displayable == null) {
				mCurrent = null;
				return;
			}

			prepareForm(displayable);
			mForm.Show(MainWindow);
			// Set after Show, so the old window's FormClosing handler, which ran during Close
			// above, cannot clear it.
			mCurrent = displayable;
		}

        public virtual void show(Displayable displayable) {
            prepareForm(displayable);
            mForm.Show();
        }

        public virtual DialogResult showDialog(Displayable displayable) {
            prepareForm(displayable);
            return mForm.ShowDialog();
        }

		void prepareForm(Displayable displayable) {
            mForm = new DisplayForm();
			mForm.Width = 450;
			// Adds 60 pixels to the default form height, e.g. 300 becomes 360, before Changed
			// resizes it.
			mForm.Height += 60;
			mForm.MinimumSize = new Size(100, 150);

			mForm.KeyDown += new KeyEventHandler (mForm_KeyDown);
			System.Windows.Forms.Form formParent = mForm;
			mForm.FormClosing += new FormClosingEventHandler (delegate(object sender, FormClosingEventArgs e) {
				formParent.Controls.Clear ();
				// Only the window of the current screen may clear mCurrent; closing another one
				// leaves the current screen recorded.
				if (mCurrent == displayable) {
					mCurrent = null;
				}
			});

            mForm.StartPosition = FormStartPosition.CenterScreen;
            mForm.Controls.Clear();
			mForm.Controls.Add(displayable.Control);
			
			displayable.Control.Width = mForm.ClientSize.Width;
			displayable.Changed = delegate() {
					// Anchoring only top-left while the window resizes stops the control
					// stretching with it. Full anchoring is then restored so later user resizes
					// stretch it.
					displayable.Control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
					formParent.ClientSize = new Size (formParent.ClientSize.Width, displayable.Control.Height);
					displayable.Control.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				};
			displayable.Changed();

			mForm.Text = displayable.Title;
		}

		void mForm_KeyDown (object sender, KeyEventArgs e)
		{
		}

		public static Display getDisplay(MIDlet midlet) {
			return mDisplay;
		}

		public virtual bool isColor() {
			return true;
        }

		public virtual int numColors() {
			return 24000000;
		}

        public virtual Displayable getCurrent() {
			return mCurrent;
		}

		public virtual void callSerially(java.lang.Runnable runnable) {
			// Invoke is synchronous: the caller waits until run completes on the UI thread, and
			// MainWindow must already have a handle.
			MainWindow.Invoke (new Action(delegate() {
				runnable.run();
			}));
		}

		public virtual bool flashBacklight(int duration) {
			return true;
		}

		public virtual bool vibrate(int duration) {
			return false;
		}

		public virtual int getColor(int colorSpecifier) {
			return colorSpecifier;
		}

		public virtual int getBorderStyle(bool highlighted) {
			return 1;
		}

		public virtual void setCurrentItem(Item item)
		{
			item.Control.Focus();
		}
    }
}

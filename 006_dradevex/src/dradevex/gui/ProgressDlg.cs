/*
 * A borderless, centred progress window built on LogoForm, with one text line and a progress bar.
 * Each public method changes the form or a control and then calls Application.DoEvents, so the
 * change paints while the caller keeps the UI thread busy. Exceptions are written to the console
 * rather than passed to the caller.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace dradevex.gui
{
	public class ProgressDlg : LogoForm, IProgressDlg
	{
		private System.Windows.Forms.ProgressBar mProgressBar;
		private System.Windows.Forms.Label mText1;

		public ProgressDlg():base(null, LogoForm.eAlign.LEFT)
		{			
			InitializeComponent();
		}
		/// <summary>
		/// logo must not be null, because its Height is read; the form grows to the logo's height
		/// when the logo is taller.
		/// </summary>
		public ProgressDlg(Image logo):base(logo, LogoForm.eAlign.LEFT)
		{			
			InitializeComponent();
			if(this.Height < logo.Height)
				this.Height = logo.Height;
		}

		public void show()
		{
			try
			{
				Show();
				Application.DoEvents();
			}
			catch(Exception e)
			{
				System.Console.WriteLine("e: " + e);
			}
		} 
		public void hide()
		{			
			try
			{
				Hide();
				Application.DoEvents();
			}
			catch(Exception e)
			{
				System.Console.WriteLine("e: " + e);
			}
		}


		public void setTitel(string str)
		{
			try
			{
				Text = str;
				Application.DoEvents();
			}
			catch(Exception e)
			{
				System.Console.WriteLine("e: " + e);
			}
		}
		public void setText1(string str)
		{
			try
			{
				mText1.Text = str;
				Application.DoEvents();
			}
			catch(Exception e)
			{
				System.Console.WriteLine("e: " + e);
			}
		}
		/// <summary>
		/// A value at or above the maximum is shown as max-1, so 10 of 10 displays as 9; negative
		/// values make the ProgressBar throw, and that exception is only logged.
		/// </summary>
		public void setProgress(int progress_value, int max_progress_value)
		{
			try
			{

				mProgressBar.Maximum = max_progress_value;
				if(!(progress_value < max_progress_value))
					progress_value = max_progress_value - 1;
				mProgressBar.Value = progress_value;
				Application.DoEvents();
			}
			catch(Exception e)
			{
				System.Console.WriteLine("e: " + e);
			}

		}

		/// <summary>
		/// This method is required for Windows Form Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mProgressBar = new System.Windows.Forms.ProgressBar();
			this.mText1 = new System.Windows.Forms.Label();
			this.SuspendLayout();

			this.mText1.Location = new System.Drawing.Point(8, 16);
			this.mText1.Name = "mText1";
			this.mText1.Size = new System.Drawing.Size(456, 23);
			this.mText1.TabIndex = 1;
			this.mText1.Text = "mText1";

			this.ClientSize = new System.Drawing.Size(474, 76);
			this.ControlBox = false;
			this.Controls.Add(this.mText1);
			this.Controls.Add(this.mProgressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Titel";
			this.Text = "Text1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.mProgressBar.Location = new System.Drawing.Point(8, 48);
			this.mProgressBar.Name = "mProgressBar";			
			Console.WriteLine("ClientSize.Width: " + ClientSize.Width);
			this.mProgressBar.Size = new System.Drawing.Size(this.ClientSize.Width - 2 * mProgressBar.Location.X - 10, 20);

			this.mProgressBar.TabIndex = 0;			
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Refits the bar to the client width with equal side margins and sets its height to 40;
		/// the null check skips resizes that occur before InitializeComponent has created the bar.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e) 
		{
			base.OnSizeChanged(e);
			if(mProgressBar != null)
				mProgressBar.Size = new System.Drawing.Size(this.ClientSize.Width - 2 * mProgressBar.Location.X, 40);
		}
	}
}

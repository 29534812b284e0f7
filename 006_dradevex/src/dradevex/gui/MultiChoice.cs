/*
 * A modal list dialog that returns the index of the chosen string, or -1 when it is cancelled or
 * closed without OK. OK stays disabled until a list item is selected, and alignElements lays out
 * the controls again on every resize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dradevex.gui
{
	public class      MultiChoice: Form
	{
		Button  mOkButton = null;
		Button  mCancelButton= null;
		ListBox mList = null;
		
		/// <summary>
		/// -1 remains when the window is closed from its title bar, since only the OK handler
		/// stores an index.
		/// </summary>
		int     mSelectedIndex = -1;
		
		
		
		public MultiChoice(string[] items)
		{
		    Size = new System.Drawing.Size(320, 240);
		    StartPosition = FormStartPosition.CenterScreen;
			
			mList = new ListBox();
			mList.SelectedValueChanged += new EventHandler(ListBox_SelectedValueChanged);
			
			for(int i=0;i < items.Length;i++)
			{
				mList.Items.Add(items[i]);
			}
			
			Controls.Add(mList);
			
			mOkButton = new Button();
			mOkButton.Enabled = false;
			mOkButton.Text = "Ok";
			mOkButton.Click += new EventHandler(OkButtonClick);
			Controls.Add(mOkButton);
			
			mCancelButton = new Button();
			mCancelButton.Text = "Cancel";
			mCancelButton.Click += new EventHandler(CancelButtonClick);
			Controls.Add(mCancelButton);

			alignElements();
		}
		
		void alignElements()
		{
			
			// The null checks matter because setting Size in the constructor raises OnSizeChanged
			// before the controls are created.
			if (mOkButton != null)
				mOkButton.Location = new Point(this.ClientRectangle.Width- mOkButton.Width-10, this.ClientRectangle.Height-mOkButton.Height-10);
			
			if (mCancelButton != null)
				mCancelButton.Location = new Point(mOkButton.Location.X-mOkButton.Width-10, this.ClientRectangle.Height-mCancelButton.Height-10);

			
			if (mList != null)
			{
				mList.Location = new Point(0, 0);
				mList.Size = new Size(ClientSize.Width, mOkButton.Location.Y-10);
			}


		}
		
		void ListBox_SelectedValueChanged(object sender, EventArgs e)
		{
			mOkButton.Enabled = true;
		}
		
		protected override void  OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			
			alignElements();
		}

			
		public int getSelectedIndex()
		{
			return mSelectedIndex;
		}
			
	    public static  int getSelectedIndex(string label, string[] values)
	    {
			MultiChoice dialogL = new MultiChoice(values);
			dialogL.Text = label;
			dialogL.ShowDialog();
			
			return dialogL.getSelectedIndex();
	    }
	    
	    void OkButtonClick(object sender, EventArgs e)
	    {
	    	mSelectedIndex = mList.SelectedIndex;
	    	Close();
	    }
	   
	    void CancelButtonClick(object sender, EventArgs e)
	    {
	    	mSelectedIndex = -1;
	    	Close();
	    }
	}
}

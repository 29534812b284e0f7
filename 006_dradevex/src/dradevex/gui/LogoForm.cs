/*
 * When given a logo image, the form splits its client area into a fixed logo strip on the left or
 * top and a container panel for everything else. The hiding Controls, ClientSize, ClientRectangle
 * and BackColor members then point at the container, so subclass code places controls inside it
 * without knowing about the logo. With a null logo the form behaves like a plain Form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dradevex.gui
{
	public class LogoForm: Form
	{
		public enum eAlign
		{
			LEFT,
			TOP
		}
		
		protected Panel      mPanel;
		protected Panel      mContainer;
		protected PictureBox mLogobox;
		
		protected bool   mNormalMode = true;
		protected eAlign mMode = eAlign.LEFT;
		
		
		public LogoForm(Image logo, eAlign align)
		{
			Console.WriteLine("S0 " + this);
			
			if (logo != null)
			{
				mNormalMode = false;
				mMode = align;
				
				Console.WriteLine("S1 " + this + " mNormalMode " + mNormalMode);
				
				// Sets the whole client area, logo included. This raises OnSizeChanged before the
				// panels exist, and the null check in adjustSize covers that.
				base.ClientSize = logo.Size;
				WindowState = FormWindowState.Normal;
				
				mPanel = new Panel();
				
				mLogobox = new PictureBox();
				mLogobox.Image = logo;
				mLogobox.Size = mLogobox.Image.Size;
				mLogobox.Location = new Point(0, 0);
				
				mPanel.Size = new Size(mLogobox.Image.Size.Width, mLogobox.Image.Size.Height);
				mPanel.Controls.Add(mLogobox);
				
				mContainer = new Panel();
				
				if (align == eAlign.TOP)
				{
					mPanel.Size = new Size(base.ClientSize.Width, mLogobox.Image.Size.Height);
					mContainer.Location = new Point(0, mPanel.Height);
					// The client size equals the logo size here, so the container starts with
					// height 0 until the form is resized.
					mContainer.Size = new Size(base.ClientSize.Width, base.ClientSize.Height - mPanel.Height);
					mPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				}
				else if (align == eAlign.LEFT)
				{
					mPanel.Size = new Size(mLogobox.Image.Size.Width, base.ClientSize.Height);
					mContainer.Location = new Point(mPanel.Width, 0);
					mContainer.Size = new Size(base.ClientSize.Width - mPanel.Width, base.ClientSize.Height);
					mPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
				}
				
				base.Controls.Add(mPanel);
				base.Controls.Add(mContainer);
				
				adjustSize();
			}
		}
		
		/// <summary>
		/// Declared with new, so code holding a Form reference still reaches the form's own
		/// members.
		/// </summary>
		public new Control.ControlCollection Controls
		{
			get
			{
				if (mNormalMode)
					return base.Controls;
				
				return mContainer.Controls;
			}
		}
		
		public new Rectangle ClientRectangle
		{
			get
			{
				if (!mNormalMode)
					return mContainer.ClientRectangle;
				
				return base.ClientRectangle;
			}
		}
		
		public new Size ClientSize
		{
			get
			{
				if (!mNormalMode)
					return mContainer.ClientSize;
				
				return base.ClientSize;
			}
			set
			{
				// The value is the container's size; the logo strip is added for the whole client area.
				if (!mNormalMode)
					value = mMode == eAlign.TOP ? new Size(value.Width, value.Height + mPanel.Height) : new Size(value.Width + mPanel.Width, value.Height);
				base.ClientSize = value;
			}
		}
		
		public new Color BackColor
		{
			get
			{
				if (!mNormalMode)
					return mContainer.BackColor;
				
				return base.BackColor;
			}
			set
			{
				if (!mNormalMode)
				{
					mContainer.BackColor = value;
					mPanel.BackColor = value;
					mLogobox.BackColor = value;
				}
				else
				{
					base.BackColor = value;
				}
			}
		}
		
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			
			adjustSize();
		}
		
		void adjustSize()
		{
			if (mPanel == null || mContainer == null)
				return;
			
			// Only the container is resized; the anchored logo panel stretches by itself, and the
			// container's location stays fixed.
			if (mMode == eAlign.TOP)
			{
				mContainer.Size = new Size(base.ClientSize.Width, base.ClientSize.Height - mPanel.Height);
			}
			else if (mMode == eAlign.LEFT)
			{
				mContainer.Size = new Size(base.ClientSize.Width - mPanel.Width, base.ClientSize.Height);
			}
		}
	}
}

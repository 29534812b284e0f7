/*
 * Scrollable panel that turns a selected object into an editor control and stacks these controls
 * vertically, each stretched to the panel width minus fixed side margins. Each non-null
 * SelectedObject adds a control below the last one, and null removes all of them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace zaltalin.Gui.property
{
	public class PropertyView : UserControl
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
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
			this.SuspendLayout();
			// 
			// PropertyView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Name = "PropertyView";
			this.Size = new System.Drawing.Size(667, 455);
			this.ResumeLayout(false);

		}
		#endregion



		private const int xOffsetLeft = 5;
		private const int xOffsetRight = 5;
		private const int yDistance = 5;
		private IContainer components = null;

		public PropertyView()
		{
			InitializeComponent();
			// Re-stretches every child whenever the client area is resized, so the editors follow
			// the panel width.
			ClientSizeChanged += delegate
			{
				foreach(Control ctrl in this.Controls) {
					adjustSize(ctrl);
				}
			};
		}


		private void onClientSizeChanged(object sender, EventArgs e) {
			foreach(Control ctrl in this.Controls) {
				adjustSize(ctrl);
			}
		}

		private void adjustSize(Control ctrl) {
			// Only the width changes; for example, a client width of 600 gives a control 590 wide.
			ctrl.Size = new Size(ClientSize.Width - xOffsetLeft - xOffsetRight, ctrl.Height);
		}

		private object selectedObject;


		private Control LastControl {
			get {
				if (Controls.Count==0) return null; 
				return Controls[Controls.Count-1];
			}
		}

		private int NextYLocation {
			get {
				Control last = LastControl;
				if (last!=null) {
					// The next control goes 5 pixels below the bottom of the last one, and with no
					// children the first control sits 5 pixels from the top.
					return last.Location.Y + last.Height + yDistance;
				}
				return yDistance;
			}
		}


		public object SelectedObject {
			get { return selectedObject; }
			set {
				
				this.selectedObject = value;
				if (this.selectedObject!=null) {
					MetaPropertyInfo obj = MetaPropertyInfo.create(this.selectedObject);					
					 
					// A null result adds nothing, and earlier controls are kept, so repeated
					// assignments pile up.
					Control ctrl = PropertyViewTypeManager.Instance.createControl(obj);					
					if (ctrl != null) {						
						ctrl.Location = new Point( xOffsetLeft, NextYLocation);
						adjustSize(ctrl);
						this.Controls.Add(ctrl);						
					}
				} else {
					this.Controls.Clear();
				}				
			}
		}
	}
        

}

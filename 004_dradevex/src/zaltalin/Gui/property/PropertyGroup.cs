/*
 * A titled group box stacks captioned controls vertically. LabelContent holds right-aligned
 * captions and Content holds the controls, side by side inside panel1. addControl places each
 * control below the previous one, widens the caption column when needed, and then grows the panels
 * and the control's own height to fit. A resize handler stretches Content and its children to the
 * current width.
 */
using dradevex;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace zaltalin.Gui.property
{
    public partial class PropertyGroup : UserControl, IPropertyGetName
    {
        const int xOffsetLeft = 0;
        const int xOffsetRight = 10;
        const int yDistance = 5;

        const int SpaceBetweenRows = 5;

        public MetaPropertyInfo MetaPropertyInfo { get; set;}

        public PropertyGroup()
        {
			InitializeComponent();
			// On resize, Content fills the width to the right of the caption column, and each
			// child gets that width minus xOffsetRight.
			this.ClientSizeChanged += delegate 
            {
                Content.Size = new Size(ClientRectangle.Width - Content.Location.X, Content.Height);
				foreach(Control c in Content.Controls)
				{
					c.Size = new Size (Content.ClientSize.Width-xOffsetRight,c.Height);
				}
            };
			// The delete button starts hidden and disabled.
			setDeleteHandler (null);
        }


		/// <summary>
		/// A null action hides and disables the button. Each non-null call adds another Click
		/// handler without removing earlier ones.
		/// </summary>
		public void setDeleteHandler(Action delete)
        {
			BtnDelete.Visible = (delete != null);
			BtnDelete.Enabled = (delete != null);
			if (delete != null) {
				BtnDelete.Click += delegate {
					if (delete != null) delete();
				};
			}
        }

		/// <summary>
		/// Reads and writes the header label rather than the control's own Text.
		/// </summary>
		public string Text {
			get { return label1.Text; }
			set { label1.Text = value; }
		}

		Control LastControl
		{
			get
			{
				if (Content.Controls.Count == 0) return null;
                return Content.Controls[Content.Controls.Count-1];
			}
		}

		/// <summary>
		/// For example, a last control at Y 5 with height 20 gives 30; with no controls the result
		/// is 5.
		/// </summary>
		int NextYLocation
		{
			get{
				var last = LastControl;
				if (last != null) {
					return last.Location.Y+last.Height+ SpaceBetweenRows;
				} else {
					return SpaceBetweenRows;
				}
			}
		}

		public void addControl(string labelText, Control control)
		{
			control.Location = new Point (0, this.NextYLocation);
			Content.Controls.Add(control);

			var lbl = new Label();
			lbl.Text = labelText;
			// The caption column width is the label's default width plus 5, or 0 for empty text.
			// The column only grows, and growing it shifts Content right.
			int width = lbl.Width + SpaceBetweenRows;
			if (labelText == "") width = 0;
			if (width > LabelContent.Width) {
				LabelContent.Width = width;
				Content.Location = new Point(LabelContent.Location.X + LabelContent.Width, Content.Location.Y);
			}

			lbl.AutoSize = false;
			lbl.Size = new Size (LabelContent.Width-xOffsetRight, control.Height);
			lbl.TextAlign = ContentAlignment.MiddleRight;
			lbl.Location = new Point (SpaceBetweenRows, control.Location.Y);
			LabelContent.Controls.Add(lbl);

			// Heights are set after the add so that NextYLocation includes the new control plus a
			// trailing gap.
			Content.Height = this.NextYLocation;
			LabelContent.Height = Content.Height;

			this.ClientSize = new Size(ClientSize.Width, panel1.Location.Y+Content.Height+SpaceBetweenRows);
		}

		/// <summary>
		/// Returns the dotted path "parentName.Name", or null when MetaPropertyInfo is unset.
		/// </summary>
		public string getPropertyName(string parentName)
        {
            if (this.MetaPropertyInfo!=null)
            {
                return parentName + "." + this.MetaPropertyInfo.Name;
            }
            return null;
        }
   }
}

using System;
using System.Windows.Forms;

namespace javax.microedition.lcdui.impl
{
    /// <summary>
    /// <see cref="System.Windows.Forms.UserControl"/> that can recognized that it has been selected
    /// </summary>
    public class SelectableUserControl : UserControl, IJ2meSelectable
    {
        private bool selected;

        /// <summary>
        /// Status of selection, false by default
        /// </summary>
        public virtual bool Selected
        {
            get
            {
                return this.selected;
            }

            set
            {
                this.selected = value;
            }
        }

        /// <summary>
        /// The callback that will be triggered with a mouse rpessed.
        /// This callback will also be registered to any childs.
        /// </summary>
        public Action<object> ClickedRecursive { get; set; }

        /// <summary>
        /// The callback that will be triggered with a double mouse click.
        /// This callback will also be registered to any childs.
        /// </summary>
        public Action<object> DoubleClickedRecursive { get; set; }

        /// <summary>
        /// Attaches the mouse down callback recursivly to the control and all of its childs
        /// </summary>
        /// <param name="ctrl">The control to add the callback to</param>
        protected void attachMouseDownRecursive(Control ctrl)
        {
            ctrl.MouseDown += this.control_MouseDown;
            ctrl.MouseDoubleClick += this.control_MouseDoubleClick;
            foreach (Control child in ctrl.Controls)
            {
                this.attachMouseDownRecursive(child);
            }
        }

        /// <summary>
        /// Checks if a callback is registered and invokes it with this control
        /// </summary>
        /// <param name="sender">The sender of the mouseDown event</param>
        /// <param name="e">The event</param>
        private void control_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.ClickedRecursive != null)
            {
                this.ClickedRecursive(this);
            }
        }

        /// <summary>
        /// Checks if a callback is registered and invokes it with this control
        /// </summary>
        /// <param name="sender">The sender of the double click event</param>
        /// <param name="e">The event</param>
        private void control_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.DoubleClickedRecursive != null)
            {
                this.DoubleClickedRecursive(this);
            }
        }
    }
}

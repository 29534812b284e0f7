/*
 * A button that acts like a combo box. Clicking it pops a context menu listing Items with the
 * selected one checked. Choosing an entry sets SelectedItem and raises SelectedIndexChanged. A
 * click within 500 ms of the menu closing does not reopen it, so clicking the button to dismiss an
 * open menu does not show it again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace zaltalin.Gui
{
    public class ButtonCombo : Button
    {
        /// <summary>
        /// Menu entry showing obj.ToString(); a click selects obj on the parent button.
        /// </summary>
        class MyToolStripMenuItem : ToolStripMenuItem
        {
            object Obj;
            public MyToolStripMenuItem(ButtonCombo parent, object obj, bool selected)
            {
                Obj = obj;
                this.Text = obj.ToString();
                this.Checked = selected;
                // The event fires on every click, even if the same item is chosen again.
                this.Click += (a, b) => { parent.SelectedItem = obj; if (parent.SelectedIndexChanged != null) { parent.SelectedIndexChanged(parent, new EventArgs()); } };
            }
        }

        public event EventHandler SelectedIndexChanged;
        /// <summary>
        /// When the last drop-down closed; null until the first close.
        /// </summary>
        private DateTime? closedTime = null;



        public ButtonCombo()
        {
            Items = new List<Object>();
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            ContextMenuStrip dropDownOptions = new ContextMenuStrip();

            dropDownOptions.Closing += (a, b) =>
            {
                closedTime = DateTime.Now;
            };

            // The checked mark uses reference equality with SelectedItem.
            dropDownOptions.Items.AddRange(Items.Select(o => new MyToolStripMenuItem(this, o, o == SelectedItem)).ToArray());

            // check to see if we are closing this drop down in the past 500 milliseconds
            if (this.closedTime != null)
            {
                // if we are closer to the time we closed the control within 500ms then don't show the drop down.
                if ((DateTime.Now - closedTime.Value).TotalMilliseconds < 500)
                {
                    return;
                }
            }


            // Opens just below the button's bottom-left corner.
            dropDownOptions.Show(this.PointToScreen(new Point(0, this.Height)));

        }

        public List<Object> Items { get; set; }

        Object selectedItem;
        public Object SelectedItem
        {
            get { return selectedItem; }
            // Values not in Items, compared by reference, are ignored silently, so the selection
            // stays unchanged.
            set
            {
                if (Items.Any(v => v == value))
                {
                    selectedItem = value;
                }
                
            }
        }

        /// <summary>
        /// Returns -1 when nothing is selected; setting an out-of-range index throws from the list
        /// indexer.
        /// </summary>
        public Int32 SelectedIndex
        {
            get { return Items.IndexOf(SelectedItem); }
            set { SelectedItem = Items[value]; }
        }


    }
}

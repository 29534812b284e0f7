/*
 * User control that shows one Displayable at a time by docking its control to fill the container.
 * Assigning a new Displayable swaps the child control, and calls enabledCommandBar(false) when the
 * control is a J2meFrame.
 */
using System.Windows.Forms;
using javax.microedition.lcdui.impl;

namespace javax.microedition.lcdui
{
    public partial class J2meContainer : UserControl
    {
        private Displayable displayable;

        public J2meContainer()
        {
            InitializeComponent();
        }

        public Displayable Displayable 
        {
            get
            {
                return displayable;
            }

            set
            {
                // The previous screen's control leaves, so the new one is not hidden behind it.
                if (displayable != null && displayable != value)
                {
                    this.Controls.Remove(displayable.Control);
                }

                if (value != null)
                {
                    // Fill docking makes the control resize along with the container.
                    value.Control.Dock = DockStyle.Fill;

                    J2meFrame f = value.Control as J2meFrame;

                    if ( f != null )
                    {
                        f.enabledCommandBar(false);
                    }

                    this.Controls.Add(value.Control);
                }

                // Assigning null removes the old control and leaves the container empty.
                displayable = value;
            }
        }
    }
}

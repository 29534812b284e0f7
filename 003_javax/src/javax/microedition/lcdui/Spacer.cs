/*
 * Creates a fixed-size empty label that takes up room between items on a Windows Forms screen. The
 * requested sizes are ignored, and changes to the label, minimum size and default command do
 * nothing.
 */
using System.Windows.Forms;

namespace javax.microedition.lcdui
{
    public class Spacer : Item
    {
        private Label mSpace;

        public Spacer(int p0, int p1)
        {
            mSpace = new Label();
            mSpace.AutoSize = false;
            mSpace.Height = 10;
            mSpace.Width = 20;
            Control = mSpace;
        }

        public override void setLabel(string p0)
        {
            // Not allowed on spacers
        }

        public virtual void setMinimumSize(int p0, int p1)
        {
        }

        public override void setDefaultCommand(Command p0)
        {
        }
    }
}

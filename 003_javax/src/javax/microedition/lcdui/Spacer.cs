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

        public Spacer(int minWidth, int minHeight)
        {
            mSpace = new Label();
            mSpace.AutoSize = false;
            mSpace.Height = 10;
            mSpace.Width = 20;
            Control = mSpace;
        }

        public override void setLabel(string label)
        {
            // Not allowed on spacers
        }

        public virtual void setMinimumSize(int minWidth, int minHeight)
        {
        }

        public override void setDefaultCommand(Command command)
        {
        }
    }
}

using System;
using System.Windows.Forms;

namespace zaltalin.Gui.property
{
    /// <summary>
    /// A gui action command that runs the given action.
    /// </summary>
    public class GuiActionCommandFromAction : IGuiActionCommand
    {
        private readonly Action<MetaPropertyInfo, Control> mAction;

        public GuiActionCommandFromAction(Action<MetaPropertyInfo, Control> action)
        {
            mAction = action;
        }

        public void executeGuiAction(MetaPropertyInfo propInfo, Control ctrl)
        {
            mAction(propInfo, ctrl);
        }
    }
}

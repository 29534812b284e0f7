/*
 * Attribute with one settable Name; no AttributeUsage, so any target.
 */
using System;

namespace zaltalin.Gui.property
{
    public class GuiActionAttribute : System.Attribute
    {
        public string Name
        {
            get;
            set;
        }
    }
}

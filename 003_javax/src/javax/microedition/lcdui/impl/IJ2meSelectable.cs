/*
 * Selection flag and click callbacks that List wires up to drive selection and the select command.
 */
using System;

namespace javax.microedition.lcdui.impl
{
    public interface IJ2meSelectable
    {
        bool Selected { get; set; }
        Action<object> ClickedRecursive
        {
            get;
            set;
        }
        Action<object> DoubleClickedRecursive
        {
            get;
            set;
        }
    }
}

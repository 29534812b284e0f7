/*
 * Designer for a container header control. At design time it draws no alignment grid and removes
 * the BackgroundImage and DrawGrid entries from the Properties window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace Gui.Wizard
{
    public class HeaderDesigner : ParentControlDesigner
    {
        protected override bool DrawGrid { get { return false; } }
        protected override void PreFilterProperties(System.Collections.IDictionary properties)
        {
            // The base designer fills the dictionary first, so the removals below act on the
            // complete property set.
            base.PreFilterProperties(properties);

            if (properties.Contains("BackgroundImage"))
            {
                properties.Remove("BackgroundImage");
            }
            if (properties.Contains("DrawGrid"))
            {
                properties.Remove("DrawGrid");
            }
        }
    }
}

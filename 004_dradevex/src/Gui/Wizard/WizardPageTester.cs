/*
 * Decides whether a wizard page is shown, using three interchangeable IWizardPageTester
 * strategies. One hides pages whose first child control has a registered type, one forwards to a
 * caller-supplied delegate, and one shows a page if any of its sub-testers would, so the other two
 * can be combined.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Gui.Wizard
{
    public class WizardPageTesterTypeBased : IWizardPageTester
    {
        /// <summary>
        /// Only the keys matter here. Adding the same type twice makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        private Dictionary<Type, bool> skipPages = new Dictionary<Type,bool>();

        public WizardPageTesterTypeBased()
        {

        }

        public WizardPageTesterTypeBased(Type[] skipThese)
        {
            // A null array is treated as empty, so no page types are skipped.
            foreach (Type t in skipThese ?? new Type[0])
            {
                this.AddPageType(t);
            }
        }

        public void AddPageType(Type t)
        {
            this.skipPages.Add(t,true);
        }

        public bool shouldPageBeDisplayed(WizardPage page)
        {
            Type ptype = GetTypeFromPage(page);
            // A page with no controls has no type to match and is always displayed.
            return ptype == null || !this.skipPages.ContainsKey(ptype);
        }

        public static Type GetTypeFromPage(WizardPage page)
        {
            if (page.Controls.Count < 1)
            {
                return null;
            }
            // Only the first control decides the page type; any later controls are ignored.
            return page.Controls[0].GetType();           
        }
    }

    public class WizardPageTesterMethodBased : IWizardPageTester
    {
        public delegate bool DelShouldPageBeDisplayed(WizardPage page);

        private DelShouldPageBeDisplayed _shouldPageBeDisplayed;

        public WizardPageTesterMethodBased(DelShouldPageBeDisplayed method)
        {
            this._shouldPageBeDisplayed = method;
        }

        public bool shouldPageBeDisplayed(WizardPage page)
        {
            return _shouldPageBeDisplayed(page);
        }
    }

    public class WizardPageTesterGroupDisjunction : IWizardPageTester
    {
        public List<IWizardPageTester> SubTester { get; set; }

        public WizardPageTesterGroupDisjunction()
        {
            SubTester = new List<IWizardPageTester>();
        }

        public bool shouldPageBeDisplayed(WizardPage page)
        {
            foreach (var st in SubTester)
            {
                if(st.shouldPageBeDisplayed(page))
                {
                    return true;                
                }
            }
            // With an empty SubTester list no tester votes yes, so every page is hidden.
            return false;
        }
    }
}

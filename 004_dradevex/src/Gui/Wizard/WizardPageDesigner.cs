/*
 * Adds a "Remove Page" verb to a wizard page's design-time verbs and, when it is chosen, removes
 * the page inside one designer transaction. A page whose parent is a Wizard is taken out of both
 * the wizard's Pages list and its Controls, with change notifications raised on the wizard, and is
 * then destroyed through the designer host. Any other page is only disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.ComponentModel.Design;

namespace Gui.Wizard
{
    public class WizardPageDesigner : ParentControlDesigner 
    {
        /// <summary>
        /// A new collection is built on every read, so the verb list always holds exactly this one
        /// entry and no state is kept between reads.
        /// </summary>
        public override DesignerVerbCollection Verbs
        {
            get
            {
                    return new DesignerVerbCollection(new[] {
                    new DesignerVerb("Remove Page", handleRemovePage)});
            }
        }

        private void handleRemovePage(object sender, EventArgs e)
        {
            WizardPage p = Control as WizardPage;
            IDesignerHost h = (IDesignerHost)GetService(typeof(IDesignerHost));
            IComponentChangeService c = (IComponentChangeService)GetService(typeof(IComponentChangeService));
            DesignerTransaction t = h.CreateTransaction("Remove Page");
            // Both Pages and Controls are updated so the page leaves the wizard's page list as
            // well as its child controls. The changing and changed notifications around the edit
            // let the designer record the wizard's new state before the page component is
            // destroyed.
            if (p.Parent is Wizard)
            {
                Wizard w = p.Parent as Wizard;
                c.OnComponentChanging(w, null);
                w.Pages.Remove(p);
                w.Controls.Remove(p);
                c.OnComponentChanged(w, null, null, null);
                h.DestroyComponent(p);
            }
            else
            {
                // Without a Wizard parent, the notifications are raised on the page itself and it
                // is disposed rather than destroyed through the host.
                c.OnComponentChanging(p, null);
                p.Dispose();
                c.OnComponentChanged(p, null, null, null);
            }
            t.Commit();
        }
    }
}

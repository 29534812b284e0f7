/*
 * Provides two groups of helpers for Windows Forms controls. One group snapshots and restores the
 * values of a control tree as a list of strings in depth-first order: radio buttons are stored as
 * "1"/"0" and everything else as its Text. The other group gets or sets single properties from any
 * thread. Each helper checks InvokeRequired and, when the caller is not on the control's thread,
 * re-invokes itself through Control.Invoke with a matching delegate, so it then runs on the UI
 * thread and takes the direct branch. Invoke blocks until the UI thread has run the call, so the
 * getters return the real value.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace dradevex.gui
{
    /// <summary>
    /// A Utility Class/Wrapper to get/set control values, 
    /// To avoid using delegates if invoking is required
    /// </summary>
    public static class ControlEx
    {

        /// <summary>
        /// Walks the tree in pre-order: each control comes before its children, and children follow
        /// Controls order. This order is what pairs each saved value with its control.
        /// </summary>
        static public void getControls(Control control, ArrayList ret)
        {
            ret.Add(control);

            foreach (Control c in control.Controls)
            {
                getControls(c, ret);
            }

        }

        /// <summary>
        /// Returns an ArrayList of strings, one per control in getControls order, including the
        /// root itself and containers such as panels.
        /// </summary>
        static public Object getControlValues(Control control)
        {

            ArrayList ctrls = new ArrayList();
            getControls(control, ctrls);
            
            ArrayList values = new ArrayList();

            foreach (Control c in ctrls)
            {
               values.Add(getControlValue(c));
            }
    
            return values;
        }

        /// <summary>
        /// Values are restored only when given an ArrayList whose size equals the number of
        /// controls in the tree; a null, non-list or wrong-sized value is ignored. Matching is by
        /// position only, so a tree of the same size but a different layout receives the values in
        /// its new order.
        /// </summary>
        static public void setControlValues(Control control, object valuesE)
        {

            if (valuesE == null)
            {
                //do nothing
            }
            else
            {

                if (!(valuesE is ArrayList))
                {
                    //do nothing
                     return;
                }

                ArrayList values = (ArrayList)valuesE;

                ArrayList ctrls = new ArrayList();
                getControls(control, ctrls);

                if (values.Count != ctrls.Count)
                {
                    //do nothing
                    return;
                }

                for (int i = 0; i < values.Count; i++)
                {
                    // Each element is cast to String, so the list must hold only strings, as
                    // getControlValues produces.
                    setControlValue((Control)ctrls[i], (String)values[i]);
                }
            }
        }

        static string getControlValue(Control ctrl)
        {

            if (ctrl is RadioButton)
            {
                return ((RadioButton)ctrl).Checked ? "1" : "0";
            }            
            else
            {
                return ctrl.Text;
            }
            
        }


        static void setControlValue(Control ctrl, String val)
        {

            // A radio button is checked only for a value that parses to 1; text that is not a
            // number throws from Convert.ToInt32.
            if (ctrl is RadioButton)
            {
                ((RadioButton)ctrl).Checked = Convert.ToInt32(val) == 1 ? true : false;
            }            
            else ctrl.Text = val;

        }

        /// <summary>
        /// These delegates match the signatures of the helpers below, so each helper can pass
        /// itself to Control.Invoke. setVisible reuses SetEnabledCallback and setProgressMaximum
        /// reuses SetProgressValueCallback because their signatures are the same.
        /// </summary>
        delegate void SetEnabledCallback(Control ctrl, bool f);

        delegate IntPtr GetHandleCallback(Control ctrl);
        delegate bool GetEnabledCallback(Control ctrl);

        delegate string GetTextCallback(Control ctrl);
        delegate void SetTextCallback(Control ctrl, string text);

        delegate int GetValueCallbackTrackBar(TrackBar ctrl);
        delegate void SetValueCallbackTrackBar(TrackBar ctrl, int value);

        delegate bool GetCheckedCallbackRadio(RadioButton ctrl);
        delegate void SetCheckedCallbackRadio(RadioButton ctrl, bool f);

        delegate bool GetCheckedCallbackCheckBox(CheckBox ctrl);
        delegate void SetCheckedCallbackCheckBox(CheckBox ctrl, bool f);

        delegate object GetSelectedItemCallback(ComboBox ctrl);
        delegate int GetSelectedIndexCallback(ComboBox ctrl);

        delegate void SetProgressValueCallback(ProgressBar ctrl, int val);

        delegate void AddTreeViewNodeCallback(Control ctrl, TreeNode node, TreeNode sub_node);

        delegate void ExpandAllTreeViewCallback(TreeView ctrl);

        /// <summary>
        /// Every helper below uses the same pattern. On a foreign thread, Invoke runs this same
        /// method on the control's thread, where InvokeRequired is false, and returns the result
        /// boxed; it is unboxed here.
        /// </summary>
        public static IntPtr getHandle(Control ctrl)
        {
            if (ctrl.InvokeRequired)
            {
                GetHandleCallback d = new GetHandleCallback(getHandle);
                return (IntPtr)ctrl.Invoke(d, new object[] { ctrl});
            }
            else
            {
                return ctrl.Handle;
            }
        }

        public static string getText(Control ctrl)
        {
            if (ctrl.InvokeRequired)
            {
                GetTextCallback d = new GetTextCallback(getText);
                return (string)ctrl.Invoke(d, new object[] { ctrl});
            }
            else
            {
                return ctrl.Text;
            }
        }

        /// <summary>
        /// Declared as an extension method, so callers can write label.setText(...).
        /// </summary>
        public static void setText(this Control ctrl, string text)
        {
            if (ctrl.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(setText);
                ctrl.Invoke(d, new object[] { ctrl, text });
            }
            else
            {
                ctrl.Text = text;
            }
        }

        public static bool getEnabled(Control ctrl)
        {
            if (ctrl.InvokeRequired)
            {
                GetEnabledCallback d = new GetEnabledCallback(getEnabled);
                return (bool)ctrl.Invoke(d, new object[] { ctrl});
            }
            else
            {
                return ctrl.Enabled;
            }
        }

        public static void setEnabled(Control ctrl, bool f)
        {
            if (ctrl.InvokeRequired)
            {
                SetEnabledCallback d = new SetEnabledCallback(setEnabled);
                ctrl.Invoke(d, new object[] { ctrl, f });
            }
            else
            {
                ctrl.Enabled = f;
            }
        }

        public static void setVisible(this Control ctrl, bool f)
        {
            if (ctrl.InvokeRequired)
            {
                // The (Control, bool) signature is shared with setEnabled, so that delegate type
                // serves here as well.
                SetEnabledCallback d = new SetEnabledCallback(setVisible);
                ctrl.Invoke(d, new object[] { ctrl, f });
            }
            else
            {
                ctrl.Visible = f;
            }
        }


        public static int getValue(TrackBar ctrl)
        {
            if (ctrl.InvokeRequired)
            {
                GetValueCallbackTrackBar d = new GetValueCallbackTrackBar(getValue);
                return (int)ctrl.Invoke(d, new object[] { ctrl});
            }
            else
            {
                return ctrl.Value;
            }
        }

        public static void setValue(TrackBar ctrl, int value)
        {
            if (ctrl.InvokeRequired)
            {
                SetValueCallbackTrackBar d = new SetValueCallbackTrackBar(setValue);
                ctrl.Invoke(d, new object[] { ctrl, value });
            }
            else
            {
                // Outside the bar's Minimum..Maximum range the assignment throws. When the call
                // came from another thread, Invoke passes that exception back to the caller.
                ctrl.Value = value;
            }
        }

        public static bool getChecked(RadioButton ctrl)
        {
            if (ctrl.InvokeRequired)
            {
                GetCheckedCallbackRadio d = new GetCheckedCallbackRadio(getChecked);
                return (bool)ctrl.Invoke(d, new object[] { ctrl});
            }
            else
            {
                return ctrl.Checked;
            }
        }

        public static void setChecked(RadioButton ctrl, bool f)
        {
            if (ctrl.InvokeRequired)
            {
                SetCheckedCallbackRadio d = new SetCheckedCallbackRadio(setChecked);
                ctrl.Invoke(d, new object[] { ctrl, f });
            }
            else
            {
                ctrl.Checked = f;
            }
        }

        
        public static bool getChecked(CheckBox ctrl)
        {
            if (ctrl.InvokeRequired)
            {
                GetCheckedCallbackCheckBox d = new GetCheckedCallbackCheckBox(getChecked);
                return (bool)ctrl.Invoke(d, new object[] { ctrl });
            }
            else
            {
                return ctrl.Checked;
            }
        }

        public static void setChecked(CheckBox ctrl, bool f)
        {
            if (ctrl.InvokeRequired)
            {
                SetCheckedCallbackCheckBox d = new SetCheckedCallbackCheckBox(setChecked);
                ctrl.Invoke(d, new object[] { ctrl, f });
            }
            else
            {
                ctrl.Checked = f;
            }
        }
       

        public static object getSelectedItem(ComboBox ctrl)
        {
            if (ctrl.InvokeRequired)
            {
                GetSelectedItemCallback d = new GetSelectedItemCallback(getSelectedItem);
                // No cast is needed because SelectedItem is already an object; it is null when
                // nothing is selected.
                return ctrl.Invoke(d, new object[] { ctrl });
            }
            else
            {
                return ctrl.SelectedItem;
            }
        }

        public static int getSelectedIndex(ComboBox ctrl)
        {
            if (ctrl.InvokeRequired)
            {
                GetSelectedIndexCallback d = new GetSelectedIndexCallback(getSelectedIndex);
                return (int)ctrl.Invoke(d, new object[] { ctrl });
            }
            else
            {
                // Returns -1 when nothing is selected.
                return ctrl.SelectedIndex;
            }
        }

        public static void setProgressMaximum(this ProgressBar ctrl, int max)
        {
            if (ctrl.InvokeRequired)
            {
                SetProgressValueCallback d = new SetProgressValueCallback(setProgressMaximum);
                ctrl.Invoke(d, new object[] { ctrl, max });
            }
            else
            {
                ctrl.Maximum = max;
            }
        }

        public static void setProgressValue(this ProgressBar ctrl, int val)
        {
            if (ctrl.InvokeRequired)
            {
                SetProgressValueCallback d = new SetProgressValueCallback(setProgressValue);
                ctrl.Invoke(d, new object[] { ctrl, val });
            }
            else
            {
                // As with the track bar, a value outside Minimum..Maximum makes this assignment
                // throw.
                ctrl.Value = val;
            }
        }

        /// <summary>
        /// ctrl is used only to pick the thread; sub_node is added under node.
        /// </summary>
        public static void addTreeViewNode(this Control ctrl, TreeNode node, TreeNode sub_node)
        {
            if (ctrl.InvokeRequired)
            {
                AddTreeViewNodeCallback d = new AddTreeViewNodeCallback(addTreeViewNode);
                ctrl.Invoke(d, new object[] { ctrl, node, sub_node });
            }
            else
            {
                node.Nodes.Add(sub_node);
            }
        }


        public static void expandAllTreeView(TreeView ctrl)
        {
            if (ctrl.InvokeRequired)
            {
                ExpandAllTreeViewCallback d = new ExpandAllTreeViewCallback(expandAllTreeView);
                ctrl.Invoke(d, new object[] { ctrl});
            }
            else
            {
                ctrl.ExpandAll();
            }
        }
 
    }
}

/*
 * Builds Windows Forms editor controls for MetaPropertyInfo trees, picking each control from
 * per-type factory lists or from the property's shape. The shared Instance registers default
 * factories for string, bool, int, DirectoryInfo, Color and range-limited Int32 in its
 * constructor. createControl calls itself on child properties to build nested groups, tab controls
 * and tab pages. Each editor writes user changes straight back through setValue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using zaltalin.Gui.property;
using dradevex.gui;
using CustomUIControls;
using System.Drawing;
using javax.microedition.lcdui.impl;

namespace zaltalin.Gui.property
{
    public class PropertyViewTypeManager
    {

        /// <summary>
        /// Shared instance; the private constructor fills in the default factories before it is
        /// first used.
        /// </summary>
        public static PropertyViewTypeManager Instance = new PropertyViewTypeManager();

        /// <summary>
        /// Factories keyed by Type.FullName, kept in registration order; several factories can
        /// share one key.
        /// </summary>
        private Dictionary<String, List<Func<MetaPropertyInfo, Control>>> registeredFactories = new Dictionary<String, List<Func<MetaPropertyInfo, Control>>>();


        /// <summary>
        /// Tell the PropertyViewTypeManager, how to handle certain types
        /// </summary>
        
        public void registerFactory(Type type, Func<MetaPropertyInfo, Control> factory)
        {
            // The first registration for a type name creates its list; later registrations append,
            // so the newest factory is tried first.
            if (!registeredFactories.ContainsKey(type.FullName))
            {
                registeredFactories.Add(type.FullName, new List<Func<MetaPropertyInfo, Control>>());
            }


            registeredFactories[type.FullName].Add(factory);

        }

        /// <summary>
        /// Returns a control representing the passed property
        /// </summary>
        public Control createControl(MetaPropertyInfo prop) {

            #region If the type is registered, use this
             
            var type = prop.getTargetType();

            //search for appropriate renderers always starting with the newest
            List<Func<MetaPropertyInfo, Control>> fac = null;

            // Only an exact FullName match is looked up, so base types and interfaces of the
            // target type get no factory.
            if (registeredFactories.TryGetValue(type.FullName, out fac))
            {
                // Walks backwards so newer factories win. A factory returns null to pass to the
                // next older one, e.g. the range Int32 factory yields to the int TextBox factory.
                for (int i = fac.Count - 1; i >= 0; --i)
                {
                    var ret = fac[i](prop);
                    if (ret != null)
                    {
                        // The control is named after the property, whichever factory built it.
                        ret.Name = prop.Name;
                        return ret;
                    }
                }
            } 

            #endregion

            #region handle enums   
            if (type.IsEnum)
            {
                #region create enum property view
                // Each child of an enum property is one member, with its Instance cast to int as
                // the numeric value.
                var enumList = prop.Childs.Select((ch)=>new EnumEntry(ch.Name,(int)ch.Instance)).ToArray();
             

                var retb = new ComboBox();
                retb.DropDownStyle = ComboBoxStyle.DropDownList;
                retb.Items.AddRange(enumList);
                // Matches the current value by number; if no entry matches, FirstOrDefault gives
                // null and nothing is selected.
                retb.SelectedItem = enumList.Where((entry) => entry.Value == (int)prop.getValue()).FirstOrDefault();
                retb.SelectedIndexChanged += (a, b) =>
                {
                    var value = ((EnumEntry)retb.SelectedItem).Value;
                    // Enum.ToObject turns the stored int back into a value of the property's own
                    // enum type before it is written.
                    prop.setValue(Enum.ToObject(prop.Property.PropertyType, value));
                };
                return retb;
                #endregion
            } 
            #endregion

            #region it's an other type 
            else if (prop.Childs.Count > 0)
            {
                #region switch to TabControl
                // A property flagged AsTabPages becomes a tab control. Its composite children take
                // the branch below and become tab pages. OfType drops any child control that is
                // not a TabPage, including null results.
                if (prop.Configurable != null && prop.Configurable.AsTabPages)
                {
                    var tabc = new AmTabControl();
                    tabc.Dock = DockStyle.Fill;
                    tabc.TabPages.AddRange(prop.Childs.Select((p) => createControl(p)).OfType<TabPage>().ToArray());
                    return tabc;
                } 
                #endregion

                #region create a TabPage
                else if (prop.Parent != null && prop.Parent.Configurable != null && prop.Parent.Configurable.AsTabPages)
                {
                    var tab = new AmTabPage();
                    // Tab pages get a fixed background colour.
                    tab.BackColor = Color.FromArgb(236, 233, 216);
                    tab.Text = prop.Name;
                    var cont = createPropertyGroupNoBorder(prop);
                    cont.Dock = DockStyle.Fill;
                    tab.Controls.Add(cont);
                    return tab;
                } 
                #endregion

                #region it's one of the main tabcontrols.. so we don't create extra borders
                else if (prop.Parent == null)
                {
                    // Top-level composites get no border, so they sit directly in their container.
                    return createPropertyGroupNoBorder(prop);
                } 
                #endregion

                // child of parent and not main, createa a border
                return createPropertyGroupWithBorder(prop);
            } 

            #endregion

            // Reached for a non-enum leaf type with no factory, or when every factory returned
            // null. Callers skip null controls.
            return null;
        }

        /// <summary>
        /// Creates a property group wich a border around it
        /// </summary>
        private Control createPropertyGroupWithBorder(MetaPropertyInfo prop) {
            var group = new PropertyGroup()
            {
                MetaPropertyInfo = prop,
                Text = prop.Name,
                Name = prop.Name
            };
            prop.Childs.ForEach((p) =>
            {
                var ctrl = createControl(p);
                // A nested group has its own titled border, so it gets no extra label; other
                // controls are labelled with the property name.
                String name = (ctrl is PropertyGroup) ? "" : p.Name;
              
                if (ctrl != null) group.addControl(name, ctrl);

            });
            return group;
        }

        /// <summary>
        /// Creates a propertygroup without border to be easily embedded into the tree
        /// </summary>
        private Control createPropertyGroupNoBorder(MetaPropertyInfo prop)
        {
            // The same recursion as the bordered group, but every child is added without a label.
            var group = new PropertyGroupNoBorder()
            {
                MetaPropertyInfo = prop
            };
            prop.Childs.ForEach((p) =>
            {
                var ctrl = createControl(p);
                if (ctrl != null) group.addControl("", ctrl);

            });
            return group;
        }

        /// <summary>
        /// Adds a button with for example '...' to an existing control
        /// </summary>
        private Control requestApplyButtonWrapper(Control ctrl, MetaPropertyInfo info) {
            // With no GUI actions, the control is returned unwrapped.
            if (info.GuiActions == null || info.GuiActions.Count() == 0) {
                return ctrl;
            }

            // Wraps the editor in a J2meItem with its label off and a "..." button. Only the first
            // GUI action is run, and it receives the inner control.
            var content = new J2meItem(ctrl);
            content.EnableLabel = false;

            content.enableButton("...", () => {
                info.GuiActions.First().executeGuiAction(info, ctrl);
            });

            return content;
            

        }

        /// <summary>
        /// Register the standard controls
        /// </summary>
        private PropertyViewTypeManager()
        {

            #region register string type and childs
            {

                // The Configurable attribute is read without a null check, so string properties
                // rely on it being present.
                registerFactory(typeof(String), (metaprop) =>
                {
                    #region string view
                    var tb = new TextBox();

                    if (metaprop.Configurable.Password) tb.PasswordChar = '*';


                    tb.Text = (String)metaprop.getValue();
                    tb.TextChanged += (a, b) =>
                    {
                        // Writes on every keystroke, not only when editing ends.
                        metaprop.setValue(tb.Text);
                    };
                    return requestApplyButtonWrapper(tb, metaprop);
                    #endregion
                }); 

            }
            #endregion;
            #region register bool type
            {

                registerFactory(typeof(bool), (metaprop) =>
                {
                    #region bool view
                    var ret = new CheckBox();
                    // A fixed small height keeps the checkbox row compact.
                    ret.Height = 14;
                    ret.Checked = (bool)metaprop.getValue();
                    ret.CheckStateChanged += (a, b) => metaprop.setValue(ret.Checked);
                    return ret;
                    #endregion
                });

            } 
            #endregion

            #region register int type
            {
                // typeof(int) and typeof(Int32) share the FullName System.Int32, so this factory
                // and the range factory below sit in one list.
                registerFactory(typeof(int), (metaprop) =>
                {
                    #region int view

                    var tb = new TextBox();
                    tb.Text = metaprop.getValue().ToString();
                    // The raw text is passed to setValue as a string, not parsed to an int.
                    tb.TextChanged += (a, b) => metaprop.setValue(tb.Text);
                    return tb;
                    #endregion
                }); 
            }
            #endregion

            #region register DirectoryInfo

            {
                registerFactory(typeof(DirectoryInfo), (metaprop) =>
                {

                    #region directory info view
                    var tb = new TextBox();
                    // Read-only, so the path changes only when code sets Text, for example through
                    // the folder GUI action.
                    tb.ReadOnly = true;

                    var obj = metaprop.getValue();
                    if (obj != null)
                    {
                        tb.Text = ((DirectoryInfo)obj).FullName;
                    }
                    tb.TextChanged += (a, b) => metaprop.setValue(new DirectoryInfo(tb.Text));

                    // GuiActions is reassigned before the wrapper checks it, so the wrapper sees
                    // the actions that include GuiActionSelectFolder.
                    metaprop.GuiActions = MetaPropertyInfo.ExtractGuiActionsStatic(typeof(GuiActionSelectFolder), metaprop.GuiActions);

                    return requestApplyButtonWrapper(tb, metaprop);

                    #endregion
                });
            }

            #endregion


            // Registered after the int factory, so it is tried first. It handles only properties
            // that carry a range constraint.
            registerFactory(typeof(Int32), (metaprop) =>
            {
                #region int view

                #region check if there is a constraint:

                // Only the first range constraint is used; any others are ignored.
                ConfigurableConstraintRangeAttribute constraintRange = metaprop.Constraints.Where((c) => c is ConfigurableConstraintRangeAttribute).Cast<ConfigurableConstraintRangeAttribute>().FirstOrDefault();

                if (constraintRange != null)
                {
                    var tb = new TrackBar();
                    tb.Minimum = constraintRange.Min;
                    tb.Maximum = constraintRange.Max;
                    tb.BackColor = Color.White;
                    // Minimum and Maximum are set before Value, because TrackBar rejects a Value
                    // outside its current range. For example, with Min 0 and Max 10, a stored
                    // value of 12 throws ArgumentOutOfRangeException.
                    tb.Value = (int)metaprop.getValue();
                    tb.ValueChanged += (a, b) => { metaprop.setValue(tb.Value); };
                    return tb;

                }
                else
                {
                    //Create another editor
                    return null;
                }


                #endregion



                #endregion
            });

            #region Register Color type

            registerFactory(typeof(Color), (metaprop) =>
            {
                #region Color

                var ccsc = new ColorSelectControl();
                ccsc.BackColor = Color.White;
                // The stored value is unboxed to Color, so a property that holds null would throw
                // here.
                ccsc.CurrentColor = (Color)metaprop.getValue();
                ccsc.ColorChangedEvent += (color) => metaprop.setValue(color);
                return ccsc;

                #endregion
            });

            #endregion


        }
    }
}

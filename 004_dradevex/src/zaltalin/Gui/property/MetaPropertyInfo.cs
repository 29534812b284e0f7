/*
 * Builds a tree of nodes describing an object's configurable members by reflection, then reads,
 * writes and reports changes through it. create(instance) makes the root and recursively adds
 * children: one node per enum member, one subtree per list element, or one node per public
 * property marked with ConfigurableAttribute, whose current value is expanded in turn. Each node
 * holds the owning instance, its PropertyInfo, its attributes, optional GUI actions and a link to
 * its parent. setValue validates the value against the node's constraint attributes, converts and
 * writes it, then walks up the parent chain notifying instances that implement
 * IPropertyViewChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;

namespace zaltalin.Gui.property
{
    public class MetaPropertyInfo
    {

        /// <summary>
        /// Shared empty argument list for invoking parameterless getters.
        /// </summary>
        private static object[] EmptyArray = new object[0];

        private PropertyInfo property;

        /// <summary>
        /// Flag values combined into Options. IsCollectionChild marks nodes created for list
        /// elements.
        /// </summary>
        public enum OptionsType
        {
            IsCollectionChild = 1
        }

        public ConfigurableAttribute Configurable { get; set; }

        public List<AConfigurableConstraintAttribute> Constraints { get; set; }

        public List<IGuiActionCommand> GuiActions { get; set; }

        public OptionsType Options { get; set; }

        public MetaPropertyInfo()
        {
            Constraints = new List<AConfigurableConstraintAttribute>();
        }

        /// <summary>
        /// A property node reports the property's declared type. A node without a property reports
        /// the runtime type of its instance.
        /// </summary>
        public Type getTargetType()
        {
            if (Property != null)
                return Property.PropertyType;

            return Instance.GetType();
        }

        /// <summary>
        /// Wraps every public static method of type as a GUI action that calls the method with the
        /// node and the control as its two arguments. Those methods must accept such parameters, or
        /// Invoke throws when the action runs. The given actions come first in the result, followed
        /// by the wrapped ones.
        /// </summary>
        static public List<IGuiActionCommand> ExtractGuiActionsStatic(Type type,List<IGuiActionCommand> otherGuiActions)
        {
            List<IGuiActionCommand> list = type.GetMethods(BindingFlags.Static | BindingFlags.Public)
                .Select( (MethodInfo methodInfo) => (IGuiActionCommand)new GuiActionCommandFromAction( (MetaPropertyInfo metaInfo, Control ctrl)=> {
                        methodInfo.Invoke(null, new object[] { metaInfo,ctrl } );
                    } ))
                .ToList();

            List<IGuiActionCommand> ret = new List<IGuiActionCommand>();

            if (otherGuiActions != null)
                ret.AddRange(otherGuiActions);

            ret.AddRange(list);

            return ret;
        }
        static public List<IGuiActionCommand> ExtractGuiActionsStatic(Type type)
        {
            return ExtractGuiActionsStatic(type, null);
        }

        /// <summary>
        /// Pairs enum names with values by index, since Enum.GetNames and Enum.GetValues return
        /// both in the same order. For example, an enum with A = 2 and B = 5 gives (A, 2) and (B,
        /// 5). The int cast requires an int underlying type.
        /// </summary>
        static public List<EnumEntry> GetEnumAndValues(Type enumtype)
        {
            String[] names =Enum.GetNames(enumtype);
            int[] values = Enum.GetValues(enumtype).Cast<int>().ToArray();

            List<EnumEntry> ret = new List<EnumEntry>();

            for (int i = 0; i < names.Length; i++)
            {
                ret.Add(new EnumEntry(names[i], values[i]));
            }

            return ret;
        }

        /// <summary>
        /// Prefers the name from ConfigurableAttribute, then the property name, and is empty for a
        /// node with neither.
        /// </summary>
        public String Name
        {
            get {
                if(Configurable!=null && Configurable.Name!=null)
                    return Configurable.Name;

                if (Property == null)
                    return "";


                return Property.Name;

            }
        }

        public PropertyInfo Property
        {
            get { return property; }
            // Assigning a property also scans its attributes: the last ConfigurableAttribute found
            // becomes Configurable, and every constraint attribute is appended. Assigning a
            // property twice therefore adds its constraints again.
            set
            {
                property = value;
                foreach (Attribute attribute in property.GetCustomAttributes(true))
                {
                    if (attribute is ConfigurableAttribute)
                    {
                        this.Configurable = attribute as ConfigurableAttribute;
                    }
                    if (attribute is AConfigurableConstraintAttribute)
                    {
                        this.Constraints.Add((AConfigurableConstraintAttribute)attribute);
                    }
                }
            }
        }

        public Object Instance
        {
            get;
            set;
        }

        public MetaPropertyInfo Parent { get; set; }

        public List<MetaPropertyInfo> Childs { get; set; }

        public void setValue(Object value)
        {

            // Every constraint validates the raw value first. The value is then converted with
            // Convert.ChangeType to the property type, so the string "42" becomes 42 for an int
            // property. It is written through the public setter, and the change is reported up the
            // tree.
            Constraints.ForEach((AConfigurableConstraintAttribute c) =>
                {
                    c.validate(value);
                });

            Property.GetSetMethod().Invoke(Instance, new object[] {Convert.ChangeType(value,Property.PropertyType)});
            requestNotifyChange(this.Instance, Property);

        }

        public Object getValue()
        {
            // Reads the current value through the property's public getter on Instance.
            return Property.GetGetMethod().Invoke(Instance, EmptyArray);
        }

        static public MetaPropertyInfo create(Object instance)
        {
            // The root takes its ConfigurableAttribute from the instance's type, not from a
            // property.
            ConfigurableAttribute configurable = (ConfigurableAttribute) instance.GetType().GetCustomAttributes(typeof(ConfigurableAttribute), true).FirstOrDefault();

            MetaPropertyInfo ret = new MetaPropertyInfo()
                {
                    Instance = instance,
                    Configurable = configurable
                };

            ret.Childs = create(ret, instance);

            return ret;
        }


        static List<MetaPropertyInfo> create(MetaPropertyInfo parent, Object instance)
        {

            // For an enum value, each enum member becomes a node that carries the parent's
            // PropertyInfo and the member's int value as Instance. The node is named by the
            // member's ConfigurableAttribute or, without one, by the member name.
            if (instance != null && instance.GetType().IsEnum)
            {
                var enumEntries = GetEnumAndValues(instance.GetType());

                return enumEntries.Select((EnumEntry enumEntry) =>
                {
        
                    ConfigurableAttribute configurable = (ConfigurableAttribute)instance.GetType().GetMember(enumEntry.Name).First().GetCustomAttributes(typeof(ConfigurableAttribute), true).FirstOrDefault();

                    if (configurable == null)
                    {
                        configurable = new ConfigurableAttribute()
                        {
                            Name = enumEntry.Name
                        };

                    }
            
                    return new MetaPropertyInfo()
                    {
                        Property = parent.Property,
                        Configurable = configurable,
                        Instance = enumEntry.Value
                    };

                }).ToList();
            }


            // For a list, each element becomes its own root via create(instance), then is relinked
            // to this parent and flagged IsCollectionChild.
            if (instance!=null && instance is IList)
            {
                IList lst = (IList)instance;

                List<MetaPropertyInfo> ret = lst
                    .OfType<Object>()
                    .Select((object en) =>
                    {
                        MetaPropertyInfo m = create(en);
                        m.Parent = parent;
                        m.Options |= MetaPropertyInfo.OptionsType.IsCollectionChild;
                        return m;
                    })
                    .ToList();

                // config beschrieftungen anpassen...
                for (int i = 0; i < ret.Count; i++)
                {
                    // Elements are numbered from 1. A configured name such as "Entry" becomes
                    // "Entry 1", "Entry 2", and elements without one become "Item 1", "Item 2".
                    // The number is written into the attribute object itself.
                    if(ret[i].Configurable!=null)
                    {
                        ConfigurableAttribute conf = ret[i].Configurable;
                        conf.Name = conf.Name + " " + (i + 1);

                    }else
                    {
                        ret[i].Configurable = new ConfigurableAttribute()
                        {
                            Name = "Item " + (i+1)
                        };
                    }
                }

                

                return ret;
            }

            // For any other object, each public property carrying ConfigurableAttribute becomes
            // one child node.
            return instance.GetType().GetProperties()
                .Where((PropertyInfo pi) => ExtractConfigureableAttribute(pi)!=null)
                .Select((PropertyInfo pi) => create(parent, instance, pi)).ToList();
        }

        static ConfigurableAttribute ExtractConfigureableAttribute(PropertyInfo pi)
        {
            return pi.GetCustomAttributes(typeof(ConfigurableAttribute), true).OfType<ConfigurableAttribute>().FirstOrDefault();
        }

        static MetaPropertyInfo create(MetaPropertyInfo parent, Object instance, PropertyInfo pi)
        {

            MetaPropertyInfo ret = new MetaPropertyInfo()
            {
                Parent = parent,
                Property = pi,
                Instance = instance
            };


           
            // Replaces the Configurable set by the Property setter with the first
            // ConfigurableAttribute found. It is not null here, because create only passes
            // properties that carry one.
            ret.Configurable = ExtractConfigureableAttribute(pi);


            // A UserActionHostType supplies the node's GUI actions from its public static methods.
            if (ret.Configurable.UserActionHostType != null)
            {
                ret.GuiActions = ExtractGuiActionsStatic(ret.Configurable.UserActionHostType);
            }

            // The property's current value is expanded recursively, and a null value gives an
            // empty child list.
            object child = pi.GetGetMethod().Invoke(instance, EmptyArray);

            if (child != null)
            {
                ret.Childs = create(ret, child);
            }
            else
            {
                ret.Childs = new List<MetaPropertyInfo>();
            }

            return ret;

        }
        /// <summary>
        /// invoked when value of property has been changed.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="pi"></param>
        private void requestNotifyChange(Object instance, PropertyInfo pi)
        {

            // Only this node's Instance is checked for IPropertyViewChanged, but it receives the
            // originally changed instance and property. Nodes whose own property has a list type
            // are skipped, while a node with no property, such as the root, is notified.
            IPropertyViewChanged pvc = Instance as IPropertyViewChanged;

            if(pvc!=null)
            {
                bool isCollection = Property != null && typeof(IList).IsAssignableFrom(Property.PropertyType);

                if (!isCollection)
                {
                    pvc.PropertyValueChanged(instance, pi);
                }
            }

            // Recursion continues up to the root, so each ancestor is checked in turn.
            if (Parent != null)
            {
                Parent.requestNotifyChange(instance, pi);
            }
        }
    }

    /// <summary>
    /// Holds the name and int value of one enum member, and ToString returns the name.
    /// </summary>
    public class EnumEntry
    {
        public EnumEntry(string name,int value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Name { get; private set; }

        public int Value { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}

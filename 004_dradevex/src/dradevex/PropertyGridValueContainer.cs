/*
 * Lets a PropertyGrid edit a set of named, typed values, such as the parameters of a reflected
 * method. PropertyContainer holds each value and its type. AdapterPropertyDescriptor exposes a
 * container as a grid property, reading and writing it whatever component is passed.
 * PropertyGridValueContainer implements ICustomTypeDescriptor, so the grid shows these descriptors
 * instead of the class's real properties. GetPropertiesObjectArray returns the edited values in
 * the order they were added. MultiValueStringConverter supplies a closed drop-down list of string
 * choices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;

namespace dradevex
{
    class PropertyContainer
    {
        public PropertyContainer(string name, Type type)
        {
            this.Name = name;
            this.AllowedType = type;
            // Reset picks the default from AllowedType, so the type must be set first.
            this.Reset();
        }

        /// <summary>
        /// Name of the parameter, has a special mapping to the windows properties
        /// </summary>
        public String Name { get; set; }
        public String Description { get; set; }

        /// <summary>
        /// value of the parameter
        /// </summary>
        public Object Property { get; set; }
        
        /// <summary>
        /// FieldType is needed because sometimes there is a null Parameter value, which is undefined in the code
        /// </summary>
        public Type AllowedType { get; set; }

        /// <summary>
        /// Strings start as "" and FileInfo as null, because FileInfo has no parameterless
        /// constructor. Other types use their public parameterless constructor: an int starts as 0.
        /// A type without one throws MissingMethodException.
        /// </summary>
        public void Reset()
        {
            if (AllowedType == typeof(String))
            {
                Property = "";
            }
            else if (AllowedType == typeof(FileInfo))
            {
                Property = null;
            }
            else
            {
                Property = Activator.CreateInstance(AllowedType, false);
            }
        }
    }

    class AdapterPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// This is the same container object that PropertyGridValueContainer keeps, so grid edits
        /// show up in GetPropertiesObjectArray.
        /// </summary>
        private PropertyContainer PropertyContainer { get; set; }

        public AdapterPropertyDescriptor(PropertyContainer p)
            : base(p.Name, null)
        {
            this.PropertyContainer = p;
        }

        /// <summary>
        /// The component argument is ignored; the value always comes from the wrapped container.
        /// </summary>
        public override Object GetValue(Object component)
        {
            return this.PropertyContainer.Property;
        }

        public override void SetValue(Object component, Object value)
        {
            this.PropertyContainer.Property = value;
        }

        /// <summary>
        /// Reports the descriptor's own type, not PropertyGridValueContainer.
        /// </summary>
        public override Type ComponentType
        {
            get
            {
                return this.GetType();
            }
        }

        public override bool IsReadOnly { get { return false; } }

        public override Type PropertyType { get { return this.PropertyContainer.AllowedType; } }

        public override string Description
        {
            get
            {
                return this.PropertyContainer.Description;
            }
        }


        public override bool CanResetValue(object component) { return true; }

        /// <summary>
        /// Restores the type default from PropertyContainer.Reset, not the preset value. A preset
        /// int of 5 resets to 0.
        /// </summary>
        public override void ResetValue(object component)
        {
            this.PropertyContainer.Reset();
        }

        /// <summary>
        /// Returning true makes the grid treat every value as changed from its default.
        /// </summary>
        public override bool ShouldSerializeValue(object component) { return true; }
    }

    /// <summary>
    /// Offers the given values as a drop-down. Exclusive means only listed entries can be chosen,
    /// not free text.
    /// </summary>
    public class MultiValueStringConverter : StringConverter
    {
        private System.Collections.ArrayList mValues;

        public MultiValueStringConverter(System.Collections.ArrayList values)
        {
            mValues = values;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(mValues);
        }
    }

    public class PropertyGridValueContainer : ICustomTypeDescriptor
    {
        /// <summary>
        /// Maps each name to its container for fast lookup. valuesCorrectOrder keeps the insertion
        /// order, which the dictionary does not promise.
        /// </summary>
        private Dictionary<string, PropertyContainer> values = new Dictionary<String, PropertyContainer>();

        public PropertyGridValueContainer(Dictionary<string, Object> presetValues)
        {
            this.presetValues = presetValues;
        }
        /// <summary>
        /// Parameters are added in signature order, so GetPropertiesObjectArray lines up with the
        /// method's argument list.
        /// </summary>
        public PropertyGridValueContainer(Dictionary<string, Object> presetValues, ParameterInfo[] paras)
        {
            this.presetValues = presetValues;

            foreach (ParameterInfo pi in paras)
            {
                AddProperty(pi.Name, pi.ParameterType);
            }
        }

        private Dictionary<string, Object> presetValues;
        private List<string> valuesCorrectOrder = new List<String>();
        private PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);



        public void AddProperty(String name, Type type)
        {
            PropertyContainer container = new PropertyContainer(name, type);
            // presetValues may be null. A matching key overrides the type default from Reset.
            if (presetValues != null && presetValues.ContainsKey(name))
            {
                container.Property = presetValues[name];
            }
            // A repeated name replaces the dictionary entry, but the order list gets a second
            // entry, so both array slots return the newer container's value.
            values[name] = container;
            properties.Add(new AdapterPropertyDescriptor(container));

            valuesCorrectOrder.Add(name);
        }

        public object[] GetPropertiesObjectArray()
        {
            object[] params_to_call = new Object[valuesCorrectOrder.Count];

            for (int i = 0; i < valuesCorrectOrder.Count; i++)
            {
                PropertyContainer container = values[valuesCorrectOrder[i]];
                params_to_call[i] = container.Property;
            }
            return params_to_call;
        }

        #region ICustomTypeDescriptor implementation

        /// <summary>
        /// The grid sees only the descriptors added through AddProperty. The attribute filter
        /// overload below ignores its argument and returns the same set.
        /// </summary>
        public PropertyDescriptorCollection GetProperties() { return properties; }
        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        public PropertyDescriptor GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(this, true); }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        public PropertyDescriptorCollection GetProperties(System.Attribute[] attributes) { return GetProperties(); }

        /// <summary>
        /// Every descriptor's owner is this object, which the grid passes back as the component
        /// argument.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }

        #endregion

    }


}

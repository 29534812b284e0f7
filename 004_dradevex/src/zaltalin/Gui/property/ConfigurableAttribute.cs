using System;

namespace zaltalin.Gui.property
{
    /// <summary>
    /// this is a marker for property or class for on demand usage.
    /// </summary>
    public class ConfigurableAttribute : Attribute
    {
        /// <summary>
        /// the name how the name will be shown in the gui.
        /// </summary>
        public String Name { get; set; }
        /// <summary>
        /// only for classes.
        /// if true this class will be shown in seperate tabs
        /// if false than the class will be shown as a subgroup.
        /// </summary>
        public bool AsTabPages { get; set; }


        public bool Password { get; set; }
        /// <summary>
        /// class type containing static methods to handle user actions.
        /// </summary>
        public Type UserActionHostType{get;set;}

        public ConfigurableAttribute()
        {

        }
    }
}

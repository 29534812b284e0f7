using System.Reflection;
using System.Windows.Forms;

namespace zaltalin.Gui.property
{
    public interface IPropertyViewChanged
    {
        /// <param name="instance">the instance which provides PropertyInfo</param>
        void PropertyValueChanged(object instance, PropertyInfo pi);
    }
}

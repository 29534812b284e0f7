/*
 * Adds setting the name and getting or setting a string value.
 */
namespace dradevex
{
    public interface IPropertyValueName : IPropertyGetName
    {
        void setPropertyName(string name);

        string getPropertyValue();
        void setPropertyValue(string value);
    }
}

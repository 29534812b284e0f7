/*
 * Supplies a property name built from a given parent name.
 */
namespace dradevex
{
    public interface IPropertyGetName
    {
        string getPropertyName(string parentName);
    }
}

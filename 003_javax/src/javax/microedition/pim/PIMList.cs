using System;
using java.util;

namespace javax.microedition.pim {
    /// <summary>
    /// Declares a named collection of PIM items that returns non-generic enumerations: all items,
    /// items matching a sample item or a string, or the items in one category. Categories can be
    /// queried, added, deleted and renamed. The remaining methods describe the schema: supported
    /// fields, attributes and string-array elements, each field's data type and labels, the maximum
    /// number of values, and the string array size.
    /// </summary>
    public interface PIMList {
        string getName();
        void close();
        Enumeration items(PIMItem matchingItem);
        Enumeration items(String matchingValue);
        Enumeration items();
        String[] getCategories();
        int maxCategories();
        Enumeration itemsByCategory(String category);
        bool isCategory(String category);
        void addCategory(String category);
        void deleteCategory(String category, bool deleteUnassignedItems);
        void renameCategory(String currentCategory, String newCategory);
        bool isSupportedField(int field);
        int[] getSupportedFields();
        bool isSupportedAttribute(int field, int attribute);
        int[] getSupportedAttributes(int field);
        bool isSupportedArrayElement(int stringArrayField, int arrayElement);
        int[] getSupportedArrayElements(int stringArrayField);
        int getFieldDataType(int field);
        String getFieldLabel(int field);
        String getAttributeLabel(int attribute);
        String getArrayElementLabel(int stringArrayField, int arrayElement);
        int maxValues(int field);
        int stringArraySize(int stringArrayField);
    }
}

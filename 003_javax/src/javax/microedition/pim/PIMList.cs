using System;
using java.util;

namespace javax.microedition.pim {
    public interface PIMList {
        string getName();
        void close();
        Enumeration items(PIMItem p0);
        Enumeration items(String p0);
        Enumeration items();
        String[] getCategories();
        int maxCategories();
        Enumeration itemsByCategory(String p0);
        bool isCategory(String p0);
        void addCategory(String p0);
        void deleteCategory(String p0, bool p1);
        void renameCategory(String p0, String p1);
        bool isSupportedField(int p0);
        int[] getSupportedFields();
        bool isSupportedAttribute(int p0, int p1);
        int[] getSupportedAttributes(int p0);
        bool isSupportedArrayElement(int p0, int p1);
        int[] getSupportedArrayElements(int p0);
        int getFieldDataType(int p0);
        String getFieldLabel(int p0);
        String getAttributeLabel(int p0);
        String getArrayElementLabel(int p0, int p1);
        int maxValues(int p0);
        int stringArraySize(int p0);
    }
}

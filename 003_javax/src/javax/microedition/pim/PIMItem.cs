/*
 * Declares a PIM record whose data sits under integer field ids, with each field holding an
 * indexed sequence of values. Typed getters read a value by field and index. Set methods replace
 * the value at an index and add methods append one; both take an attributes int, and binary values
 * take an offset-and-length slice of the given array. countValues and removeValue work on a
 * field's sequence, categories are added and removed by name, and commit and isModified sit
 * alongside.
 */
using System;

namespace javax.microedition.pim {
    public interface PIMItem {
        bool getBoolean(int field, int index);
        int getInt(int field, int index);
        int[] getFields();
        void setBoolean(int field, int index, int attributes, bool value);
        void setInt(int field, int index, int attributes, int value);
        int getAttributes(int field, int index);
        long getDate(int field, int index);
        void commit();
        string[] getStringArray(int field, int index);
        void setDate(int field, int index, int attributes, long value);
        void setString(int field, int index, int attributes, string value);
        String getString(int field, int index);
        PIMList getPIMList();
        bool isModified();
        byte[] getBinary(int field, int index);
        void addBinary(int field, int attributes, byte[] value, int offset, int length);
        void setBinary(int field, int index, int attributes, byte[] value, int offset, int length);
        void addDate(int field, int attributes, long value);
        void addInt(int field, int attributes, int value);
        void addString(int field, int attributes, String value);
        void addBoolean(int field, int attributes, bool value);
        void addStringArray(int field, int attributes, string[] value);
        void setStringArray(int field, int index, int attributes, string[] value);
        int countValues(int field);
        void removeValue(int field, int index);
        void addToCategory(String category);
        void removeFromCategory(String category);
        String[] getCategories();
        int maxCategories();
    }
}

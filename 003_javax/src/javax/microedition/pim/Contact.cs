/*
 * Declares an abstract contact whose values are addressed by a field id plus an index within that
 * field. It has typed get, set and add methods for string, int, bool, date (as long), binary and
 * string-array values; the set and add methods also take an attributes value. Further members
 * count and remove values, manage categories, report modification and the owning PIMList, and
 * commit.
 */
using System;

namespace javax.microedition.pim{
    public abstract class Contact : PIMItem{
        /// <summary>
        /// Field ids passed as the field argument of the methods below; ContactImpl repeats the
        /// same values.
        /// </summary>
        public const int NAME = 1;
        public const int NICKNAME = 2;
        public const int FORMATTED_NAME = 3;
        public const int TEL = 4;
        public const int URL = 5;
        public abstract int getPreferredIndex(int field);
        public abstract bool getBoolean(int field,int index);
        public abstract int getInt(int field,int index);
        public abstract int[] getFields();
        public abstract void setBoolean(int field,int index,int attributes,bool value);
        public abstract void setInt(int field,int index,int attributes,int value);
        public abstract int getAttributes(int field,int index);
        public abstract long getDate(int field,int index);
        public abstract void commit();
        public abstract string[] getStringArray(int field,int index);
        public abstract void setDate(int field,int index,int attributes,long value);
        public abstract void setString(int field,int index,int attributes,System.String value);
        public abstract string getString(int field,int index);
        public abstract PIMList getPIMList();
        public abstract bool isModified();
        public abstract byte[] getBinary(int field,int index);
        /// <summary>
        /// Binary values come as a byte array plus an offset and a length marking the part of value
        /// to use.
        /// </summary>
        public abstract void addBinary(int field,int attributes,byte[] value,int offset,int length);
        public abstract void setBinary(int field,int index,int attributes,byte[] value,int offset,int length);
        public abstract void addDate(int field,int attributes,long value);
        public abstract void addInt(int field,int attributes,int value);
        public abstract void addString(int field,int attributes,System.String value);
        public abstract void addBoolean(int field,int attributes,bool value);
        public abstract void addStringArray(int field,int attributes,string[] value);
        public abstract void setStringArray(int field,int index,int attributes,string[] value);
        public abstract int countValues(int field);
        public abstract void removeValue(int field,int index);
        public abstract void addToCategory(string category);
        public abstract void removeFromCategory(string category);
        public abstract string[] getCategories();
        public abstract int maxCategories();
        /// <summary>
        /// Protected, so a Contact can only be created through a subclass.
        /// </summary>
        protected Contact() {}
    }
}

using System;

namespace javax.microedition.pim{
    public abstract class Contact : PIMItem{
        public const int NAME = 1;
        public const int NICKNAME = 2;
        public const int FORMATTED_NAME = 3;
        public const int TEL = 4;
        public const int URL = 5;
        public abstract int getPreferredIndex(int p0);
        public abstract bool getBoolean(int p0,int p1);
        public abstract int getInt(int p0,int p1);
        public abstract int[] getFields();
        public abstract void setBoolean(int p0,int p1,int p2,bool p3);
        public abstract void setInt(int p0,int p1,int p2,int p3);
        public abstract int getAttributes(int p0,int p1);
        public abstract long getDate(int p0,int p1);
        public abstract void commit();
        public abstract string[] getStringArray(int p0,int p1);
        public abstract void setDate(int p0,int p1,int p2,long p3);
        public abstract void setString(int p0,int p1,int p2,System.String p3);
        public abstract string getString(int p0,int p1);
        public abstract PIMList getPIMList();
        public abstract bool isModified();
        public abstract byte[] getBinary(int p0,int p1);
        public abstract void addBinary(int p0,int p1,byte[] p2,int p3,int p4);
        public abstract void setBinary(int p0,int p1,int p2,byte[] p3,int p4,int p5);
        public abstract void addDate(int p0,int p1,long p2);
        public abstract void addInt(int p0,int p1,int p2);
        public abstract void addString(int p0,int p1,System.String p2);
        public abstract void addBoolean(int p0,int p1,bool p2);
        public abstract void addStringArray(int p0,int p1,string[] p2);
        public abstract void setStringArray(int p0,int p1,int p2,string[] p3);
        public abstract int countValues(int p0);
        public abstract void removeValue(int p0,int p1);
        public abstract void addToCategory(string p0);
        public abstract void removeFromCategory(string p0);
        public abstract string[] getCategories();
        public abstract int maxCategories();
        protected Contact() {}
    }
}

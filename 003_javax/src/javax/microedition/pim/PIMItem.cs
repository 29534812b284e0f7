using System;

namespace javax.microedition.pim {
    public interface PIMItem {
        bool getBoolean(int p0, int p1);
        int getInt(int p0, int p1);
        int[] getFields();
        void setBoolean(int p0, int p1, int p2, bool p3);
        void setInt(int p0, int p1, int p2, int p3);
        int getAttributes(int p0, int p1);
        long getDate(int p0, int p1);
        void commit();
        string[] getStringArray(int p0, int p1);
        void setDate(int p0, int p1, int p2, long p3);
        void setString(int p0, int p1, int p2, string p3);
        String getString(int p0, int p1);
        PIMList getPIMList();
        bool isModified();
        byte[] getBinary(int p0, int p1);
        void addBinary(int p0, int p1, byte[] p2, int p3, int p4);
        void setBinary(int p0, int p1, int p2, byte[] p3, int p4, int p5);
        void addDate(int p0, int p1, long p2);
        void addInt(int p0, int p1, int p2);
        void addString(int p0, int p1, String p2);
        void addBoolean(int p0, int p1, bool p2);
        void addStringArray(int p0, int p1, string[] p2);
        void setStringArray(int p0, int p1, int p2, string[] p3);
        int countValues(int p0);
        void removeValue(int p0, int p1);
        void addToCategory(String p0);
        void removeFromCategory(String p0);
        String[] getCategories();
        int maxCategories();
    }
}

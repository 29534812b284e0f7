namespace javax.microedition.lcdui {
    public interface Choice {
        int append(string p0, Image p1);
        int size();
        void set(int p0, string p1, Image p2);
        void delete(int p0);
        void insert(int p0, string p1, Image p2);
        Image getImage(int p0);
        string getString(int p0);
        void deleteAll();
        bool isSelected(int p0);
        int getSelectedIndex();
        int getSelectedFlags(bool[] p0);
        void setSelectedIndex(int p0, bool p1);
        void setSelectedFlags(bool[] p0);
        void setFitPolicy(int p0);
        int getFitPolicy();
        void setFont(int p0, Font p1);
        Font getFont(int p0);
    }
}

/*
 * Declares an indexed list of entries, each a string with an image and a font. Selection state can
 * be read or written one index at a time or as a whole flag array, and a fit policy value can be
 * read and set.
 */
namespace javax.microedition.lcdui {
    public interface Choice {
        int append(string text, Image image);
        int size();
        void set(int index, string text, Image image);
        void delete(int index);
        void insert(int index, string text, Image image);
        Image getImage(int index);
        string getString(int index);
        void deleteAll();
        bool isSelected(int index);
        int getSelectedIndex();
        int getSelectedFlags(bool[] selectedFlags);
        void setSelectedIndex(int index, bool selected);
        void setSelectedFlags(bool[] selectedFlags);
        void setFitPolicy(int fitPolicy);
        int getFitPolicy();
        void setFont(int index, Font font);
        Font getFont(int index);
    }
}

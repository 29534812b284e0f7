/*
 * Reports progress to the GUI as a text and a number.
 */
namespace dradevex.gui
{
    public interface IGuiProgress
    {
        void setString(string str);
        void setProgress(int progr);
    }
}

/*
 * Abstract layer between Displayable and full screens such as Alert; it adds nothing.
 */
namespace javax.microedition.lcdui
{
    public abstract class Screen : Displayable
    {
    }
}

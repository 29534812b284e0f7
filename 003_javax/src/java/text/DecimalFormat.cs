/*
 * Declares java.text.DecimalFormat as an empty class with no formatting members.
 */
namespace java.text
{
    public class DecimalFormat
    {
    }
}

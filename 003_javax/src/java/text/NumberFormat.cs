/*
 * Declares java.text.NumberFormat as an empty type that can only be constructed.
 */
namespace java.text
{
    public class NumberFormat
    {
        public NumberFormat()
        {

        }

    }
}

/*
 * Supplies Java-style Boolean constants and a factory that returns the plain bool it receives.
 */
namespace java.lang
{
    public class BooleanJava
    {
        public const bool TRUE = true;
        public const bool FALSE = false;

        public static bool createBoolean(bool b)
        {
            return b;
        }

        public BooleanJava()
        {
        }
    }
}

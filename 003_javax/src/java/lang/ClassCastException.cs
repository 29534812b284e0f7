/*
 * Java-style cast error built on RuntimeException, with a fixed default message when none is
 * given.
 */
using java.lang;

namespace java.lang
{
    public class ClassCastException:RuntimeException
    {
        public ClassCastException() : base("Cast Fehler")
        {
        }

        public ClassCastException(string message) : base(message)
        {
        }
    }
}

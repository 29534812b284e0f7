/*
 * Provides java.lang.IndexOutOfBoundsException as a RuntimeException, with or without a message
 * passed to the base.
 */
namespace java.lang
{
    public class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException(string message)
            : base(message)
        {

        }

        public IndexOutOfBoundsException()
        {

        }
    }
}

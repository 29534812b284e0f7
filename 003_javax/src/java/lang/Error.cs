/*
 * Java-style Error built on Throwable; the cause-only constructor passes an empty message along
 * with the cause.
 */
namespace java.lang
{
    public class Error : Throwable
    {
        public Error(string message)
            : base(message)
        {
        }

        public Error(string message, Throwable cause)
            : base(message, cause)
        {
        }

        public Error(Throwable cause)
            : base("", cause)
        {
        }

        public Error()
        {
        }
    }
}

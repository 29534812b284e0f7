namespace java.lang
{
    /// <summary>
    /// Encapsulates the ClassNotFoundException class.
    /// See J2SE or J2ME for more details.
    /// </summary>
    public class ClassNotFoundException : RuntimeException
    {
        public ClassNotFoundException()
        {
        }

        public ClassNotFoundException(string exc)
            : base(exc)
        {
        }
    }
}

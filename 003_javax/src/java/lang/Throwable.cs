/*
 * Java-style exception root derived from System.Exception. getMessage maps to Message, and
 * printStackTrace writes the .NET StackTrace text.
 */
namespace java.lang
{
    public class Throwable : global::System.Exception, java.io.Serializable
    {
        public Throwable(string message)
            : base(message)
        {
        }

        public Throwable()
        {
        }

        public Throwable(string message, global::System.Exception exception)
            : base(message, exception)
        {
        }

        public virtual void printStackTrace(java.io.PrintStream outStream)
        {
            // StackTrace is null for an instance that was never thrown.
            outStream.print(StackTrace);
        }

        public virtual void printStackTrace()
        {
            // For a never-thrown instance, this prints an empty line.
            global::System.Console.WriteLine(StackTrace);
        }

        public virtual string getMessage()
        {
            return Message;
        }
    }
}

/*
 * RuntimeException subtype with no members of its own.
 */
namespace java.util
{
    public class NoSuchElementException : java.lang.RuntimeException
    {
    }
}

/*
 * Declares a non-generic compareTo that takes an ObjectJava and returns an int.
 */
namespace java.lang
{
    public interface Comparable
    {
        int compareTo( ObjectJava o );
    }
}

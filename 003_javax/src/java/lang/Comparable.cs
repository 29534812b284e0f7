namespace java.lang
{
    public interface Comparable
    {
        int compareTo( ObjectJava p0 );
    }
}

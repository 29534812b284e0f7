namespace java.lang
{
    /// <summary>
    /// Declares a generic source that hands out a java.util.Iterator over its elements.
    /// </summary>
    public interface Iterable<ElementType>
    {
        java.util.Iterator<ElementType> iterator();
    }
}

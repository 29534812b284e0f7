namespace pelvabex.util
{
    /// <summary>A typed Java-style list (size(), elementAt(), addElement() …).</summary>
    public class VectorNS<T> : java.util.Vector<T>
    {
    }
}

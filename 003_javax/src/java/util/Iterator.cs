/*
 * Declares a typed cursor with hasNext, next and remove operations.
 */
namespace java.util
{
    public interface Iterator<ElementType>
    {
        bool hasNext();
        ElementType next();
        void remove();
    }
}

/*
 * Declares a minimal key-value map: clear, membership tests on keys and on values, and lookup by
 * key.
 */
namespace java.util
{
    public interface Map<KeyType, ValueType>
    {
        void clear();
        bool containsKey(KeyType key);
        bool containsValue(ValueType key);
        ValueType get(KeyType key);
    }
}

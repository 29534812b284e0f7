/*
 * Abstract numeric base class. Subclasses supply the four core conversions, and byteValue and
 * shortValue narrow intValue with truncating casts, so 300 becomes byte 44.
 */
namespace java.lang
{
    public abstract class Number : ObjectJava, java.io.Serializable
    {
        public abstract double doubleValue();
        public abstract float floatValue();
        public abstract int intValue();
        public abstract long longValue();

        public Number()
        {
        }

        public virtual byte byteValue()
        {
            return (byte)intValue();
        }

        public virtual short shortValue()
        {
            return (short)intValue();
        }
    }
}

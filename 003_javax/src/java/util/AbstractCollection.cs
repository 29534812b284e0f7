/*
 * Base for Java-style collections where only size must be supplied. Every other operation throws
 * NotImplementedException unless a subclass overrides it.
 */
namespace java.util
{
    using java.lang;
    using System;

    public abstract class AbstractCollection : ObjectJava
    {
        /// <summary>
        /// This is the only member a subclass is forced to implement.
        /// </summary>
        public abstract int size();

        public virtual bool add(ObjectJava o)
        {
            throw new NotImplementedException();
        }

        public virtual void clear()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Overrides the base toString, so calling it on a subclass that does not override it again
        /// throws.
        /// </summary>
        public override string toString()
        {
            throw new NotImplementedException();
        }

        public virtual bool contains(ObjectJava o)
        {
            throw new NotImplementedException();
        }

        public virtual ObjectJava[] toArray()
        {
            throw new NotImplementedException();
        }

        public virtual ObjectJava[] toArray(ObjectJava[] a)
        {
            throw new NotImplementedException();
        }

        public virtual bool remove(ObjectJava o)
        {
            throw new NotImplementedException();
        }

        public virtual bool isEmpty()
        {
            throw new NotImplementedException();
        }
    }
}

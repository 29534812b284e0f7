/*
 * Adapts a non-generic .NET IEnumerator to the Java-style Enumeration interfaces. hasMoreElements
 * advances the enumerator ahead of time and parks the element in a single field. The next
 * nextElement call hands out that parked element before it moves the enumerator again.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace java.util
{
    public class Enumerator2Enumeration<ElemType> : Enumeration<ElemType>, Enumeration
    {
        private IEnumerator enumerator = null;
        /// <summary>
        /// The lookahead buffer. Null means nothing is buffered.
        /// </summary>
        private Object nextElementStored = null;

        public Enumerator2Enumeration(IEnumerator en)
        {
            this.enumerator = en;
        }

        public bool hasMoreElements()
        {
            if (nextElementStored != null)
            {
                return true;
            }
            else
            {
                if (enumerator.MoveNext())
                {
                    nextElementStored = enumerator.Current;
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }



        /// <summary>
        /// The non-generic interface method forwards to the typed one, so both share the lookahead
        /// buffer.
        /// </summary>
        Object Enumeration.nextElement()
        {
            return nextElement();
        }

        public ElemType nextElement()
        {
            if (nextElementStored != null)
            {
                 // Hands out the buffered element and clears the buffer, so that element is
                 // returned only once.
                 Object o = nextElementStored;
                 nextElementStored = null;
                 return (ElemType)o;
            }
            else
            {
                if (enumerator.MoveNext())
                {
                    return (ElemType)enumerator.Current;
                }
                else
                {
                    // Past the end, returns default(ElemType), for example null for reference
                    // types.
                    return default(ElemType);
                }
            }
        }
    }

    /// <summary>
    /// Non-generic form whose elements are typed as object.
    /// </summary>
    public class Enumerator2Enumeration : Enumerator2Enumeration<object>
    {
        public Enumerator2Enumeration(IEnumerator en)
            : base(en)
        {

        }
    }
}

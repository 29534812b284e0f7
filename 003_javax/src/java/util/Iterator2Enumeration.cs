/*
 * Adapts a Java-style Iterator to the .NET IEnumerator<T>, so it can be consumed in foreach loops.
 * It cannot be reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace java.util
{
    public class Iterator2Enumeration<ElemType> : IEnumerator<ElemType>
    {
        private Iterator<ElemType> mIt;
        /// <summary>
        /// The element fetched by the last successful MoveNext. It is default(ElemType) before the
        /// first call.
        /// </summary>
        private ElemType mCurrent;


        public Iterator2Enumeration(Iterator<ElemType> it)
        {
            mIt = it;
        }

	    
        public ElemType Current
        {
            get { return mCurrent; }
        }

        public void Dispose()
        {
            
        }

        object IEnumerator.Current
        {
            get { return mCurrent; }
        }

        public bool MoveNext()
        {
            if (!mIt.hasNext())
            {
                return false;
            }
            // Each successful MoveNext consumes exactly one element from the iterator.
            mCurrent = mIt.next();
            return true;
        }

        public void Reset()
        {
            throw new NotSupportedException();
        }

    }
}

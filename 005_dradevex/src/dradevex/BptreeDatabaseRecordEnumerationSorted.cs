/*
 * Makes a sorted snapshot of another record enumeration. The constructor drains the source
 * completely and sorts the records by key. After that, moveNext and reset walk the in-memory list,
 * while properties are still read from the source.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace dradevex
{
    public class BptreeDatabaseRecordEnumerationSorted : IBptreeDatabaseRecordEnumeration
    {
        // records will be sorted when transfered to this list.
        private ArrayList mValues = new ArrayList();
        // sort enumeration of mValues list.
        private IEnumerator mEnum;
        // original object
        private IBptreeDatabaseRecordEnumeration mSource;

        public int getRecordCount()
        {
            return mValues.Count;
        }

        /// <summary>
        /// Consumes the source until it returns null; the source is left at its end and is not
        /// reset here.
        /// </summary>
        public BptreeDatabaseRecordEnumerationSorted(IBptreeDatabaseRecordEnumeration en)
        {
            mSource = en;

            while (true)
            {
                IBptreeDatabaseRecord rec = en.moveNext();
                if (rec == null)
                    break;
                mValues.Add(rec);
            }

            // sort records ascending ....
            mValues.Sort(new CompareBptreeRecords());

            // get Iterator for sorted List
            reset();
        }

        #region IBptreeDatabaseRecordEnumeration Members

        public IBptreeDatabaseRecord moveNext()
        {
            if (mEnum.MoveNext() == true)
                return (IBptreeDatabaseRecord)mEnum.Current;
            return null;
        }

        public void reset()
        {
            // A fresh enumerator starts again at the first record; the list never changes after
            // construction, so the enumerator stays valid.
            mEnum = mValues.GetEnumerator();
        }

        public NamedLocationProviderProperties getProperties()
        {
            return mSource.getProperties();
        }

        #endregion

        #region CompareBptreeRecords

        private class CompareBptreeRecords : IComparer
        {
            public int Compare(object x, object y)
            {
                string xx = ((IBptreeDatabaseRecord)x).getKey();
                string yy = ((IBptreeDatabaseRecord)y).getKey();
                // Uses culture-sensitive comparison, in which a null key sorts first;
                // ArrayList.Sort is not stable, so records with equal keys come out in no fixed
                // order.
                return string.Compare(xx, yy);
            }
        }

        #endregion
    }
}

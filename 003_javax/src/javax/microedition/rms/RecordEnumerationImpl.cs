using System;

using java.lang;
using java.util;

namespace javax.microedition.rms
{
    /// <summary>
    /// Thisc class provides an implementation of the RecordEnumeration interface
    /// defined in RMS specification.
    /// </summary>
    public class RecordEnumerationImpl : ObjectJava, RecordEnumeration
    {
        public class EnumerationRecord : ObjectJava
        {
            public int recordId;

            public byte[] value;

            public EnumerationRecord(int recordId, byte[] value)
            {
                this.recordId = recordId;
                this.value = value;
            }
        }

        public RecordStoreImpl recordStoreImpl;

        public RecordFilter filter;

        public RecordComparator comparator;

        public bool _keepUpdated;

        public Vector enumerationRecords;

        public int currentRecord = 0;

        public RecordListener recordListener;

        // Workaround for J2ME Class Java Emulator
        internal void initMembers()
        {
            enumerationRecords = new Vector();

            recordListener = new RebuildingRecordListener(this);
        }

        /// <summary>
        /// Creates a new instance of RecordEnumeration object.
        /// </summary>
        public RecordEnumerationImpl(RecordStoreImpl recordStoreImpl, RecordFilter filter, RecordComparator comparator, bool keep_updated)
        {
            initMembers();

            this.recordStoreImpl = recordStoreImpl;
            this.filter = filter;
            this.comparator = comparator;
            this._keepUpdated = keep_updated;

            rebuild();

            if (_keepUpdated)
            {
                recordStoreImpl.addRecordListener(recordListener);
            }
        }

        /// <summary>
        /// Returns the number of records available in this enumerator
        /// </summary>
        public virtual int numRecords()
        {
            return enumerationRecords.size();
        }

        /// <summary>
        /// Returns the record as a byte array
        /// </summary>
        /// <returns>The record as a byte array.</returns>
        public virtual byte[] nextRecord()
        {
            if (!recordStoreImpl.isOpen())
            {
                throw new RecordStoreNotOpenException();
            }

            if (currentRecord >= numRecords())
            {
                throw new InvalidRecordIDException();
            }

            byte[] ret = ((EnumerationRecord)enumerationRecords.elementAt(currentRecord)).value;
            currentRecord++;

            return ret;
        }

        /// <summary>
        /// Returns the recordId to the next record in this enumerator.
        /// </summary>
        public virtual int nextRecordId()
        {
            if (currentRecord >= numRecords())
            {
                throw new InvalidRecordIDException();
            }

            int ret = ((EnumerationRecord)enumerationRecords.elementAt(currentRecord)).recordId;
            currentRecord++;

            return ret;
        }

        /// <summary>
        /// Returns the previous record in this enum	
        /// </summary>
        /// <returns>the previous record in the enumerator as a byte array.</returns>
        public virtual byte[] previousRecord()
        {
            if (!recordStoreImpl.isOpen())
            {
                throw new RecordStoreNotOpenException();
            }

            if (currentRecord <= 0)
            {
                throw new InvalidRecordIDException();
            }

            byte[] ret = ((EnumerationRecord)enumerationRecords.elementAt(currentRecord - 1)).value;
            currentRecord--;

            return ret;
        }

        /// <summary>
        /// Returns the recordId of the previous entry in this enumerator.
        /// </summary>
        public virtual int previousRecordId()
        {
            if (currentRecord <= 0)
            {
                throw new InvalidRecordIDException();
            }

            int ret = ((EnumerationRecord)enumerationRecords.elementAt(currentRecord - 1)).recordId;
            currentRecord--;

            return ret;
        }

        /// <summary>
        /// Determine if next element in enumerator exists.
        /// </summary>
        /// <returns>true if there is a next element in the enumeration, false otherwise.</returns>
        public virtual bool hasNextElement()
        {
            if (currentRecord == numRecords())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Determine if previous element in enumerator exists.
        /// </summary>
        /// <returns>true if there is a previous element in the enumeration, false otherwise.</returns>
        public virtual bool hasPreviousElement()
        {
            if (currentRecord == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resets enumeration to start at first record.
        /// </summary>
        public virtual void reset()
        {
            currentRecord = 0;
        }

        /// <summary>
        /// Internal function to rebuild the Enumeration Set.
        /// </summary>
        public virtual void rebuild()
        {
            // wipe out all old records
            enumerationRecords.removeAllElements();

            Enumeration<object> e = recordStoreImpl.records.keys();

            while (e.hasMoreElements())
            {
                object key = e.nextElement();
                byte[] record = (byte[])recordStoreImpl.records.get(key);

                if (filter == null || filter.matches(record))
                {
                    enumerationRecords.add(new EnumerationRecord(((Integer)key).intValue(), record));
                }
            }

            if (comparator != null)
            {
                // sort records
                enumerationRecords.sort(new EnumerationRecordComparer(comparator));
            }

            // deleted records may leave the position past the new end
            currentRecord = System.Math.Min(currentRecord, enumerationRecords.size());
        }

        /// <summary>
        /// Sets the keepUpdated boolean. Only us this when absolutely necessary.
        /// </summary>
        public virtual void keepUpdated(bool keep_updated)
        {
            this._keepUpdated = keep_updated;

            if (_keepUpdated)
            {
                rebuild();
                recordStoreImpl.addRecordListener(recordListener);
            }
            else
            {
                recordStoreImpl.removeRecordListener(recordListener);
            }
        }

        /// <summary>
        /// Returns keepupdated enumeration status.
        /// </summary>
        /// <returns>Status of enumeration</returns>
        public virtual bool isKeptUpdated()
        {
            return this._keepUpdated;
        }

        /// <summary>
        /// Destroy enumerator
        /// </summary>
        public virtual void destroy()
        {
        }

        public class RebuildingRecordListener : RecordListener
        {
            private RecordEnumerationImpl enumeration;

            public RebuildingRecordListener(RecordEnumerationImpl enumeration)
            {
                this.enumeration = enumeration;
            }

            public virtual void recordAdded(RecordStore recordStore, int recordId)
            {
                enumeration.rebuild();
            }

            public virtual void recordChanged(RecordStore recordStore, int recordId)
            {
                enumeration.rebuild();
            }

            public virtual void recordDeleted(RecordStore recordStore, int recordId)
            {
                enumeration.rebuild();
            }
        }

        public class EnumerationRecordComparer : System.Collections.IComparer
        {
            private RecordComparator mComp;

            public EnumerationRecordComparer(RecordComparator comp)
            {
                mComp = comp;
            }

            public virtual int Compare(object lhs, object rhs)
            {
                Int32 h = mComp.compare(((RecordEnumerationImpl.EnumerationRecord)lhs).value, ((RecordEnumerationImpl.EnumerationRecord)rhs).value);

                if (h == RecordComparatorImpl.EQUIVALENT)
                {
                    return 0;
                }
                else if (h == RecordComparatorImpl.FOLLOWS)
                {
                    return 1;
                }

                return -1;
            }
        }

    }
}

/*
 * Keeps a record store in memory as a Hashtable from Integer ids to byte arrays, which the stream
 * constructor restores and write serializes in the same field order. Almost every operation first
 * requires the open flag, which starts false and changes through setOpen or closeRecordStore. Each
 * add, delete or set updates the records, version and lastModified inside lock(this), then calls
 * the manager's saveChanges and notifies listeners outside the lock. Free space is decided by the
 * RecordStoreManager.
 */
using System;
using java.io;
using java.util;
using java.lang;

namespace javax.microedition.rms
{
    public class RecordStoreImpl : RecordStore
    {
        /// <summary>
        /// Maps an Integer record id to that record's bytes; a record added with zero bytes is
        /// stored as an empty array.
        /// </summary>
        public Hashtable records;
        public string recordStoreName;
        public int version;
        public long lastModified;
        /// <summary>
        /// Id given to the next addRecord; it starts at 1 and only grows, so deleted ids are not
        /// handed out again.
        /// </summary>
        public int nextRecordID;
        public bool open;
        public RecordStoreManager recordStoreManager;
        public Vector recordListeners;


        internal void initMembers()
        {
            this.records = new Hashtable();
            this.version = 0;
            this.lastModified = 0;
            this.nextRecordID = 1;
            this.recordListeners = new Vector();
        }

        public RecordStoreImpl(RecordStoreManager recordStoreManager, string recordStoreName)
        {
            initMembers();
            this.recordStoreManager = recordStoreManager;
            // Names are capped at 32 characters: a 40-character name keeps only its first 32.
            if (recordStoreName.Length <= 32)
            {
                this.recordStoreName = recordStoreName;
            }
            else
            {
                this.recordStoreName = recordStoreName.substring(0, 32);
            }
            this.open = false;
        }

        public RecordStoreImpl(RecordStoreManager recordStoreManager, DataInputStream dis)
        {
            initMembers();
            this.recordStoreManager = recordStoreManager;
            // Header fields are read in exactly the order write emits them: UTF name, int version,
            // long lastModified, int nextRecordID. A failure here escapes the constructor, unlike
            // failures in the record loop below.
            this.recordStoreName = dis.readUTF();
            this.version = dis.readInt();
            this.lastModified = dis.readLong();
            this.nextRecordID = dis.readInt();
            // Reads (id, length, bytes) triples until the 0,0 pair that write appends. Any
            // exception, including end of stream, is swallowed and simply ends loading, keeping
            // the records read so far.
            try
            {
                while (true)
                {
                    int recordId = dis.readInt();
                    int len = dis.readInt();
                    if (recordId == 0 && len == 0)
                    {
                        break;
                    }
                    byte[] record = new byte[len];
                    dis.readFully(record);
                    this.records.put(new Integer(recordId), record);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Writes the header, then one (id, length, bytes) triple per record in Hashtable
        /// enumeration order, which need not be id order, and ends with two zero ints that the
        /// stream constructor treats as the end marker.
        /// </summary>
        public virtual void write(DataOutputStream dos)
        {
            dos.writeUTF(recordStoreName);
            dos.writeInt(version);
            dos.writeLong(lastModified);
            dos.writeInt(nextRecordID);
            Enumeration<object> keys = this.records.keys();
            while (keys.hasMoreElements())
            {
                Integer recordId = (Integer)keys.nextElement();
                dos.writeInt(recordId.intValue());
                byte[] record = (byte[])this.records.get(recordId);
                dos.writeInt(record.Length);
                dos.write(record);
            }
            dos.writeInt(0);
            dos.writeInt(0);
        }

        public virtual bool isOpen()
        {
            return this.open;
        }

        public virtual void setOpen(bool open)
        {
            this.open = open;
        }

        /// <summary>
        /// Record listeners are dropped first. The manager's close event uses getName, which has to
        /// run before open is cleared because it throws on a closed store.
        /// </summary>
        public override void closeRecordStore()
        {
            if (!this.open)
            {
                throw new RecordStoreNotOpenException();
            }
            if (this.recordListeners != null)
            {
                this.recordListeners.removeAllElements();
            }
            this.recordStoreManager.fireRecordStoreListener(ExtendedRecordListenerImpl.RECORDSTORE_CLOSE, this.getName());
            this.open = false;
        }

        public override string getName()
        {
            if (!this.open)
            {
                throw new RecordStoreNotOpenException();
            }
            return this.recordStoreName;
        }

        public override int getVersion()
        {
            if (!this.open)
            {
                throw new RecordStoreNotOpenException();
            }
            lock (this)
            {
                return this.version;
            }
        }

        public override int getNumRecords()
        {
            if (!this.open)
            {
                throw new RecordStoreNotOpenException();
            }
            lock (this)
            {
                return this.records.size();
            }
        }

        /// <summary>
        /// Sums only payload lengths, without per-record or store headers; records of 10 and 0
        /// bytes give 10.
        /// </summary>
        public override int getSize()
        {
            if (!this.open)
            {
                throw new RecordStoreNotOpenException();
            }
            int size = 0;
            Enumeration<object> keys = this.records.keys();
            while (keys.hasMoreElements())
            {
                size += ((byte[])this.records.get(keys.nextElement())).Length;
            }
            return size;
        }

        public override int getSizeAvailable()
        {
            if (!this.open)
            {
                throw new RecordStoreNotOpenException();
            }
            return this.recordStoreManager.getSizeAvailable(this);
        }

        public override long getLastModified()
        {
            if (!this.open)
            {
                throw new RecordStoreNotOpenException();
            }
            lock (this)
            {
                return this.lastModified;
            }
        }

        /// <summary>
        /// A listener already present is not added twice, so it is notified once per event;
        /// listeners can be added while the store is closed.
        /// </summary>
        public override void addRecordListener(RecordListener listener)
        {
            if (!this.recordListeners.contains(listener))
            {
                this.recordListeners.addElement(listener);
            }
        }

        public override void removeRecordListener(RecordListener listener)
        {
            this.recordListeners.removeElement(listener);
        }

        public override int getNextRecordID()
        {
            if (!this.open)
            {
                throw new RecordStoreNotOpenException();
            }
            lock (this)
            {
                return this.nextRecordID;
            }
        }

        public override int addRecord(byte[] data, int offset, int numBytes)
        {
            if (!this.open)
            {
                throw new RecordStoreNotOpenException();
            }
            // Null data is allowed when no bytes are requested; with numBytes 0 an empty record is
            // stored and nothing is copied.
            if (data == null && numBytes > 0)
            {
                throw new NullPointerException();
            }
            // Free space is checked before anything is copied or changed, so a full store is left
            // as it was.
            if (numBytes > this.recordStoreManager.getSizeAvailable(this))
            {
                throw new RecordStoreFullException();
            }
            byte[] record = new byte[numBytes];
            if (data != null)
            {
                System.SystemJava.arraycopy(data, offset, record, 0, numBytes);
            }
            int recordID;
            // The id is taken and nextRecordID advanced under one lock, so concurrent adds get
            // distinct ids: with nextRecordID 5 the data is stored under 5, 5 is returned and the
            // next id becomes 6.
            lock (this)
            {
                this.records.put(new Integer(this.nextRecordID), record);
                this.version++;
                recordID = this.nextRecordID;
                this.nextRecordID++;
                this.lastModified = System.SystemJava.currentTimeMillis();
            }
            // Persisting and the type 1 event happen outside the lock, after the new record is
            // already visible to readers.
            this.recordStoreManager.saveChanges(this);
            this.fireRecordListener(ExtendedRecordListenerImpl.RECORD_ADD, recordID);
            return recordID;
        }

        public override void deleteRecord(int recordId)
        {
            if (!this.open)
            {
                throw new RecordStoreNotOpenException();
            }
            lock (this)
            {
                // Hashtable.remove returns null for an unknown id, which becomes
                // InvalidRecordIDException before version or lastModified change.
                if (this.records.remove(new Integer(recordId)) == null)
                {
                    throw new InvalidRecordIDException();
                }
                this.version++;
                this.lastModified = System.SystemJava.currentTimeMillis();
            }
            this.recordStoreManager.saveChanges(this);
            this.fireRecordListener(ExtendedRecordListenerImpl.RECORD_DELETE, recordId);
        }

        public override int getRecordSize(int recordId)
        {
            if (!this.open)
            {
                throw new RecordStoreNotOpenException();
            }
            int len = 0;
            lock (this)
            {
                byte[] record = (byte[])this.records.get(new Integer(recordId));
                if (record == null)
                {
                    throw new InvalidRecordIDException();
                }
                len = record.Length;
            }
            return len;
        }

        /// <summary>
        /// Relies on getRecordSize for the open check and the id check; entering lock(this) again
        /// there works because Monitor locks are reentrant. The buffer must have room for offset
        /// plus the record's length, or the copy throws.
        /// </summary>
        public override int getRecord(int recordId, byte[] buffer, int offset)
        {
            int numBytes;
            lock (this)
            {
                numBytes = this.getRecordSize(recordId);
                System.SystemJava.arraycopy(this.records.get(new Integer(recordId)), 0, buffer, offset, numBytes);
            }
            // Type 2 reaches only ExtendedRecordListener instances, since the switch for plain
            // listeners has no case for it.
            this.fireRecordListener(ExtendedRecordListenerImpl.RECORD_READ, recordId);
            return numBytes;
        }

        public override byte[] getRecord(int recordId)
        {
            byte[] record;
            lock (this)
            {
                record = new byte[this.getRecordSize(recordId)];
                this.getRecord(recordId, record, 0);
            }
            // A zero-length record comes back as null rather than an empty array, while
            // getRecordSize still reports 0 for it.
            if (record.Length >= 1)
            {
                return record;
            }
            else
            {
                return null;
            }

        }

        public override void setRecord(int recordId, byte[] newData, int offset, int numBytes)
        {
            if (!this.open)
            {
                throw new RecordStoreNotOpenException();
            }
            // The whole new length is compared with free space, not its difference from the old
            // record.
            if (numBytes > this.recordStoreManager.getSizeAvailable(this))
            {
                throw new RecordStoreFullException();
            }
            // The bytes are copied before taking the lock, so a bad offset or length throws before
            // the store changes.
            byte[] newRecord = new byte[numBytes];
            System.SystemJava.arraycopy(newData, offset, newRecord, 0, numBytes);
            lock (this)
            {
                Integer key = new Integer(recordId);
                // Removing and putting back under the same key keeps the record id; an unknown id
                // throws and leaves the store unchanged.
                if (this.records.remove(key) == null)
                {
                    throw new InvalidRecordIDException();
                }
                this.records.put(key, newRecord);
                this.version++;
                this.lastModified = System.SystemJava.currentTimeMillis();
            }
            this.recordStoreManager.saveChanges(this);
            this.fireRecordListener(ExtendedRecordListenerImpl.RECORD_CHANGE, recordId);
        }

        public override RecordEnumeration enumerateRecords(RecordFilter filter, RecordComparator comparator, bool keepUpdated)
        {
            if (!this.open)
            {
                throw new RecordStoreNotOpenException();
            }
            return new RecordEnumerationImpl(this, filter, comparator, keepUpdated);
        }

        // implementation specific:

        /**
         * Returns the size of the header.
         */
        public virtual int getHeaderSize()
        {
            // Counts the name's characters plus 4 for version, 8 for lastModified and 4 for
            // nextRecordID; a 6-character name gives 22.
            return this.recordStoreName.Length + 4 + 8 + 4;
        }

        /**
         * Returns the length of the record header per record.
         */
        public virtual int getRecordHeaderSize()
        {
            // One int id and one int length precede each record's bytes in write's output.
            return 4 + 4;
        }

        public virtual void fireRecordListener(int type, int recordId)
        {
            // One timestamp is taken per event, so every listener sees the same time.
            long currentTimeMillis = System.SystemJava.currentTimeMillis();
            if (this.recordListeners != null)
            {
                Enumeration<object> elements = this.recordListeners.elements();
                while (elements.hasMoreElements())
                {
                    RecordListener recordListener = (RecordListener)elements.nextElement();
                    // Extended listeners get the raw type code; others are mapped 1 to
                    // recordAdded, 3 to recordChanged and 4 to recordDeleted, and any other type
                    // is not delivered to them.
                    if (recordListener is ExtendedRecordListener)
                    {
                        ((ExtendedRecordListener)recordListener).recordEvent(type, currentTimeMillis, this, recordId);
                    }
                    else
                    {
                        switch (type)
                        {
                            case ExtendedRecordListenerImpl.RECORD_ADD:
                                recordListener.recordAdded(this, recordId);
                                break;
                            case ExtendedRecordListenerImpl.RECORD_CHANGE:
                                recordListener.recordChanged(this, recordId);
                                break;
                            case ExtendedRecordListenerImpl.RECORD_DELETE:
                                recordListener.recordDeleted(this, recordId);
                                break;
                        }
                    }
                }
            }
        }

	}
}

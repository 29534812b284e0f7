/*
 * Record store API whose static methods forward to the store manager held in MIDlet.mRms, which
 * also supplies the RecordStore objects that are opened. The instance members here are virtual
 * defaults: queries return -1 or null and changes do nothing, so results beyond these defaults
 * require an override. The extra openRecordStore overloads drop their authorisation, writability,
 * vendor and suite arguments and fall back to the two-argument form.
 */
namespace javax.microedition.rms
{
    public class RecordStore : java.lang.ObjectJava
    {
        /// <summary>
        /// Authorisation modes; the overloads below accept an authmode but do not read it.
        /// </summary>
        public const int AUTHMODE_PRIVATE = 0;
        public const int AUTHMODE_ANY = 1;

        public static void deleteRecordStore(string recordStoreName)
        {
            javax.microedition.midlet.MIDlet.mRms.deleteRecordStore(recordStoreName);
        }

        public static string[] listRecordStores()
        {
            return javax.microedition.midlet.MIDlet.mRms.listRecordStores();
        }

        public static RecordStore openRecordStore(string recordStoreName, bool createIfNecessary)
        {
            return javax.microedition.midlet.MIDlet.mRms.openRecordStore(recordStoreName, createIfNecessary);
        }

        public static RecordStore openRecordStore(string recordStoreName, bool createIfNecessary, int authmode, bool writable)
        {
            return openRecordStore(recordStoreName, createIfNecessary);
        }

        /// <summary>
        /// Passes createIfNecessary as false; vendorName and suiteName are not used.
        /// </summary>
        public static RecordStore openRecordStore(string recordStoreName, string vendorName, string suiteName)
        {
            return openRecordStore(recordStoreName, false);
        }

        public virtual void closeRecordStore()
        {
        }

        public virtual string getName()
        {
            return null;
        }

        /// <summary>
        /// -1 and null are the base answers for every query here, so a base instance reports -1
        /// instead of throwing.
        /// </summary>
        public virtual int getVersion()
        {
            return -1;
        }

        public virtual int getNumRecords()
        {
            return -1;
        }

        public virtual int getSize()
        {
            return -1;
        }

        public virtual int getSizeAvailable()
        {
            return -1;
        }

        public virtual long getLastModified()
        {
            return -1L;
        }

        public virtual void addRecordListener(RecordListener listener)
        {
        }

        public virtual void removeRecordListener(RecordListener listener)
        {
        }

        public virtual int getNextRecordID()
        {
            return -1;
        }

        public virtual int addRecord(byte[] data, int offset, int numBytes)
        {
            return -1;
        }

        public virtual void deleteRecord(int recordId)
        {
        }

        public virtual int getRecordSize(int recordId)
        {
            return -1;
        }

        public virtual int getRecord(int recordId, byte[] buffer, int offset)
        {
            return -1;
        }

        public virtual byte[] getRecord(int recordId)
        {
            return null;
        }

        public virtual void setMode(int authmode, bool writable)
        {
        }

        public virtual void setRecord(int recordId, byte[] newData, int offset, int numBytes)
        {
        }

        public virtual RecordEnumeration enumerateRecords(RecordFilter filter, RecordComparator comparator, bool keepUpdated)
        {
            return null;
        }

        public RecordStore()
        {
        }
    }
}

/*
 * Adds typed, timestamped events, both for single records and for whole stores named by string.
 */
namespace javax.microedition.rms {
    public interface ExtendedRecordListener : RecordListener {
        void recordEvent(int type, long timestamp, RecordStore recordStore, int recordId);
        void recordStoreEvent(int type, long timestamp, string recordStoreName);
    }
}

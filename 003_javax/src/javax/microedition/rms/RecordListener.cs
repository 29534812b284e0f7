/*
 * Declares per-record callbacks for additions, changes and deletions, each given the store and the
 * record id.
 */
namespace javax.microedition.rms {
    public interface RecordListener {
        void recordAdded(RecordStore recordStore, int recordId);
        void recordChanged(RecordStore recordStore, int recordId);
        void recordDeleted(RecordStore recordStore, int recordId);
    }
}

/*
 * Declares the backend behind record stores: opening a store by name with optional creation,
 * listing and deleting stores, saving and sizing a store implementation, and passing store events
 * to one extended listener.
 */
using System;

namespace javax.microedition.rms {
    public interface RecordStoreManager {
        String getName();
        void deleteRecordStore(String recordStoreName);
        RecordStore openRecordStore(String recordStoreName, Boolean createIfNecessary);
        String[] listRecordStores();
        void saveChanges(RecordStoreImpl recordStoreImpl);
        Int32 getSizeAvailable(RecordStoreImpl recordStoreImpl);
        void deleteStores();
        void setRecordListener(ExtendedRecordListener recordListener);
        void fireRecordStoreListener(int type, string recordStoreName);
    }
}

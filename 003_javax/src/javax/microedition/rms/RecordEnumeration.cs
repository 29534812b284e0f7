/*
 * Declares a two-way cursor over record data or record ids, with reset, rebuild, an optional
 * keep-updated mode, and destroy.
 */
namespace javax.microedition.rms {
    public interface RecordEnumeration {
        

        int numRecords();
        byte[] nextRecord();
        int nextRecordId();
        byte[] previousRecord();
        int previousRecordId();
        bool hasNextElement();
        bool hasPreviousElement();        
        void reset();
        void rebuild();
        void keepUpdated(bool keepUpdated);
        bool isKeptUpdated();        
        void destroy();
    }
}

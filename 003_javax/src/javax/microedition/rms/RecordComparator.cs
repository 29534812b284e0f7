/*
 * Declares a comparison of two raw record byte arrays that returns an int.
 */
namespace javax.microedition.rms {
    public interface RecordComparator {
        int compare(byte[] rec1, byte[] rec2);
    }
}

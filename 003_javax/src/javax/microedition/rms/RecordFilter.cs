/*
 * Declares a predicate that decides whether a raw record byte array matches.
 */
namespace javax.microedition.rms {
    public interface RecordFilter {
        bool matches(byte[] candidate);
    }
}

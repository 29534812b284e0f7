/*
 * Declares a byte input stream with single and buffered reads, skip, available and close, plus
 * mark and reset alongside markSupported.
 */
namespace java.io
{
    public interface IInputStream
    {
        int available();
        void close();
        void mark(int readlimit);
        bool markSupported();
        int read();
        int read(byte[] b);
        int read(byte[] b, int off, int len);
        void reset();
        long skip(long n);
    }
}

/*
 * Declares a byte output stream with single-byte, array and slice writes, plus flush and close.
 */
namespace java.io
{
    public interface IOutputStream
    {
        void close();
        void flush();
        void write(byte[] b);
        void write(byte[] b, int off, int len);
        void write(int b);
    }
}

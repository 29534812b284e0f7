/*
 * Declares typed binary writes that mirror the read side: single bytes, whole arrays or slices,
 * each primitive, and strings written either as chars or as UTF.
 */
namespace java.io
{
    public interface DataOutput
    {
        void write(byte[] b);
        void write(byte[] b, int off, int len);
        void write(int b);
        void writeBoolean(bool v);
        void writeByte(int v);
        void writeChar(int v);
        void writeChars(string s);
        void writeDouble(double v);
        void writeFloat(float v);
        void writeInt(int v);
        void writeLong(long v);
        void writeShort(int v);
        void writeUTF(string s);
    }
}

/*
 * Declares typed binary reads for each primitive plus UTF strings, with readFully filling either a
 * whole array or an offset-and-length slice.
 */
namespace java.io
{
    public interface DataInput
    {
        bool readBoolean();
        byte readByte();
        char readChar();
        double readDouble();
        float readFloat();
        void readFully(byte[] b);
        void readFully(byte[] b, int off, int len);
        int readInt();
        long readLong();
        short readShort();
        int readUnsignedByte();
        int readUnsignedShort();
        string readUTF();
        int skipBytes(int n);
    }
}

/*
 * Decodes big-endian primitive values and length-prefixed strings from an underlying InputStream.
 * Every multi-byte value is built from readUnsignedByte, so hitting end of stream partway through
 * raises EOFException.
 */
using System.Text;

namespace java.io
{
    /// <summary>
    /// Reads Java primitives big-endian; a UTF string is a two-byte length followed by its UTF-8 bytes.
    /// </summary>
    public class DataInputStream : InputStream, DataInput
    {
        public DataInputStream(InputStream stream) : base(stream) { }

        public virtual void readFully(byte[] b)
        {
            readFully(b, 0, b.Length);
        }

        /// <summary>
        /// Loops because one read may return fewer bytes than asked; a result of zero or less is
        /// treated as end of stream.
        /// </summary>
        public virtual void readFully(byte[] b, int off, int len)
        {
            while (len > 0)
            {
                int r = read(b, off, len);
                if (r <= 0)
                {
                    throw new EOFException();
                }
                off += r;
                len -= r;
            }
        }

        public virtual int readUnsignedByte()
        {
            int b = read();
            if (b < 0)
            {
                throw new EOFException();
            }
            return b;
        }

        public virtual bool readBoolean() { return readUnsignedByte() != 0; }
        public virtual byte readByte() { return (byte)readUnsignedByte(); }
        public virtual int readUnsignedShort() { return (readUnsignedByte() << 8) | readUnsignedByte(); }
        public virtual short readShort() { return (short)readUnsignedShort(); }
        public virtual char readChar() { return (char)readUnsignedShort(); }
        /// <summary>
        /// The two unsigned halves combine high first, so bytes 12 34 56 78 give 0x12345678.
        /// </summary>
        public virtual int readInt() { return (readUnsignedShort() << 16) | readUnsignedShort(); }
        /// <summary>
        /// The low half is cast to uint so its sign bit does not spread into the high 32 bits; a
        /// low half of 0xFFFFFFFF stays 0x00000000FFFFFFFF before the OR.
        /// </summary>
        public virtual long readLong() { return ((long)readInt() << 32) | (uint)readInt(); }
        public virtual float readFloat() { return System.BitConverter.ToSingle(System.BitConverter.GetBytes(readInt()), 0); }
        public virtual double readDouble() { return System.BitConverter.Int64BitsToDouble(readLong()); }

        public virtual string readUTF()
        {
            // The two-byte length allows up to 65535 bytes; a length of 0 yields an empty string.
            byte[] bytes = new byte[readUnsignedShort()];
            readFully(bytes);
            return Encoding.UTF8.GetString(bytes);
        }

        public virtual int skipBytes(int n)
        {
            return (int)skip(n);
        }
    }
}

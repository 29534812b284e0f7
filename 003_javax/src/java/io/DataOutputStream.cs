/*
 * Encodes primitive values big-endian through the byte-writing methods it inherits, mirroring the
 * readers in DataInputStream.
 */
using System.Text;

namespace java.io
{
    /// <summary>
    /// Writes Java primitives big-endian; a UTF string is a two-byte length followed by its UTF-8 bytes.
    /// </summary>
    public class DataOutputStream : FilterOutputStream, DataOutput
    {
        public DataOutputStream(OutputStream stream) : base(stream) { }

        public virtual void writeBoolean(bool v) { write(v ? 1 : 0); }
        public virtual void writeByte(int v) { write(v); }
        /// <summary>
        /// Only the low 16 bits are written, high byte first, so 0x1234 becomes 12 34.
        /// </summary>
        public virtual void writeShort(int v) { write(new byte[] { (byte)(v >> 8), (byte)v }); }
        public virtual void writeChar(int v) { writeShort(v); }
        public virtual void writeInt(int v) { write(new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }); }
        public virtual void writeLong(long v) { writeInt((int)(v >> 32)); writeInt((int)v); }
        /// <summary>
        /// The float's raw bit pattern is taken as an int on the same machine, so the written bytes
        /// follow writeInt's big-endian order whatever the host byte order.
        /// </summary>
        public virtual void writeFloat(float v) { writeInt(System.BitConverter.ToInt32(System.BitConverter.GetBytes(v), 0)); }
        public virtual void writeDouble(double v) { writeLong(System.BitConverter.DoubleToInt64Bits(v)); }

        public virtual void writeChars(string s)
        {
            foreach (char c in s)
            {
                writeChar(c);
            }
        }

        public virtual void writeUTF(string s)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            // The length must fit the two-byte prefix written next, so a longer encoding raises
            // UTFDataFormatException before anything is written.
            if (bytes.Length > 65535)
            {
                throw new UTFDataFormatException();
            }
            writeShort(bytes.Length);
            write(bytes);
        }
    }
}

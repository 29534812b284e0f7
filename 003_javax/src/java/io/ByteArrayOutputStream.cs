/*
 * Collects written bytes in a growable in-memory buffer behind a Java-style OutputStream API. The
 * same MemoryStream is also assigned to the inherited NetStream, so writes, size, reset and copies
 * all act on one buffer.
 */
using System;
using System.IO;

namespace java.io
{
    public class ByteArrayOutputStream : OutputStream
    {
        private MemoryStream ms;

        public ByteArrayOutputStream(int cap)
        {
            ms = new MemoryStream(cap);
            NetStream = ms;
        }

        public ByteArrayOutputStream()
        {
            ms = new MemoryStream();
            NetStream = ms;
        }

        public virtual int size()
        {
            return (int)ms.Length;
        }

        public override void write(int val)
        {
            // Only the low 8 bits are kept, so 0x1FF writes 0xFF.
            ms.WriteByte((byte)(val & 255));
        }

        public override void write(byte[] buffer, int index, int length)
        {
            ms.Write(buffer, index, length);
        }

        /// <summary>
        /// Rewinds before truncating so later writes start at offset 0 and size() reports 0.
        /// </summary>
        public virtual void reset()
        {
            ms.Seek(0L, SeekOrigin.Begin);
            ms.SetLength(0L);
        }

        public virtual byte[] toByteArray()
        {
            // GetBuffer returns the whole backing array, which can be longer than the written
            // data, so only ms.Length bytes are copied out.
            byte[] buffer = ms.GetBuffer();
            byte[] result = new byte[ms.Length];
            Array.Copy(buffer, result, result.Length);
            return result;
        }

        /// <summary>
        /// The buffer is not disposed, so toByteArray and writeTo still work after close.
        /// </summary>
        public override void close()
        {
        }

        public virtual void writeTo(OutputStream os)
        {
            // Hands over the backing array directly with just the written length, avoiding a copy.
            byte[] buffer = ms.GetBuffer();
            os.write(buffer, 0, (int)ms.Length);
        }
    }
}

/*
 * Wraps a byte array in a MemoryStream and exposes it through Java-style stream calls. The stream
 * is kept in the base class's NetStream, so reads here and in InputStream share one position.
 */
using System.IO;

namespace java.io
{
    public class ByteArrayInputStream : InputStream
    {
        protected long _mark;
        protected MemoryStream ms
        {
            get
            {
                return (MemoryStream)this.NetStream;
            }
            set
            {
                this.NetStream = value;
            }
        }

        /// <summary>
        /// Exposes only the slice from index for length bytes; MemoryStream throws if that slice
        /// runs past the array's end.
        /// </summary>
        public ByteArrayInputStream(byte[] d, int index, int length)
        {
            this.ms = new MemoryStream(d, index, length);
        }

        public ByteArrayInputStream(byte[] d)
        {
            this.ms = new MemoryStream(d);
        }

        public override void mark(int readAheadLimit)
        {
            this._mark = this.ms.Position;
        }

        public override void reset()
        {
            this.ms.Position = this._mark;
        }

        public override int available()
        {

            return (int)(this.ms.Length - this.ms.Position);
        }

        public override void close()
        {
            this.ms.Close();
        }

        /// <summary>
        /// Java signals end of stream with -1, so a zero count at the end position becomes -1. A
        /// zero-byte request before the end still returns 0.
        /// </summary>
        public override int read(byte[] b, int off, int len)
        {
            int res = this.ms.Read(b, off, len);
            if (res == 0 && this.ms.Length == this.ms.Position)
                return -1;
            return res;
        }

        public override int read()
        {
            return this.ms.ReadByte();
        }

        public override long skip(long n)
        {
            byte[] x = new byte[n];
            return this.ms.Read(x, 0, (int)n);
        }

        public override bool markSupported()
        {
            return false;
        }
    }
}

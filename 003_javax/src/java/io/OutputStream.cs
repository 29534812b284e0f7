using System.Linq;
using java.lang;
using java.io;
using System.IO;

namespace java.io
{
    public class OutputStream : java.io.IOutputStream
    {
        public System.IO.Stream NetStream = null;

        //the internal stream
        protected java.io.IOutputStream stream;

        public OutputStream( System.IO.Stream netstream)
        {
            this.NetStream = netstream;
        }

        public OutputStream(java.io.IOutputStream ostr)
        {
            this.stream = ostr;
        }

        protected OutputStream()
        {
        }

        /// <summary>
        /// Closes this output stream and releases any system resources associated
        /// with the stream.
        /// </summary>
        /// <exception cref="java.io.IOException: when there is an error."></exception>
        public virtual void close()
        {
            if (this.stream != null)
            {
                this.stream.close();
            }
            if (this.NetStream != null)
            {
                this.NetStream.Close();
            }
        }

        /// <summary>
        /// Flushes this output stream and forces any buffered output bytes to be written out.
        /// </summary>
        /// <exception cref="java.io.IOException: when there is an error."></exception>
        public virtual void flush()
        {
            if (this.stream != null)
            {
                this.stream.flush();
            }
            else
            {
                this.NetStream.Flush();
            }
        }

        /// <summary>
        /// Writes b.length bytes from the specified byte array to this output stream.
        /// </summary>
        /// <param name="b">the data.</param>
        /// <exception cref="java.io.IOException: when there is an error."></exception>
        public virtual void write(byte[] b)
        {
            if (this.stream != null)
            {
                this.stream.write(b);
            }
            else
            {
                this.write(b, 0, b.Length);
            }
        }

        /// <summary>
        /// Writes len number of bytes from the specified byte array starting at offset off to this output stream.
        /// </summary>
        /// <param name="b">array</param>
        /// <param name="off">offset</param>
        /// <param name="len">there is an error</param>
        public virtual void write(byte[] b, int off, int len)
        {
            if (this.stream != null)
            {
                this.stream.write(b, off, len);
            }
            else
            {
                this.NetStream.Write(b, off, len);
            }
        }

        /// <summary>
        /// Writes the specified byte to this output stream.
        /// </summary>
        /// <param name="b">the byte.</param>
        /// <exception cref="java.io.IOException: when there is an error."></exception>
        public virtual void write(int b)
        {
            if (this.stream != null)
            {
                this.stream.write(b);
            }
            else
            {
                this.NetStream.WriteByte((byte)b);
            }
        }
    }

}

/*
 * Wraps a Java-style InputStream as a read-only, forward-only System.IO.Stream, so .NET APIs that
 * take a Stream can consume it. Reads go straight to the wrapped stream. Seeking, Position,
 * SetLength and Write all throw NotSupportedException, and Flush does nothing.
 */
using System;

namespace java.io
{
    public class InputStream2StreamAdapter : System.IO.Stream
    {
        private InputStream istr;


        public override bool CanRead
        {
            get {return true;}
        }
        public InputStream2StreamAdapter(InputStream str)
        {
            this.istr = str;
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override void Flush()
        {
        }

        public override long Length
        {
            // Length is whatever available() returns at the moment of the call, so it may change
            // as data is read.
            get { return istr.available(); }
        }

        public override long Position
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int len = istr.read(buffer, offset, count);
            // A negative result from the wrapped read becomes 0, which is how System.IO.Stream
            // callers detect the end of data.
            if (len < 0)
            {
                return 0;
            }
            return len;
            
        }

        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }
    }
}

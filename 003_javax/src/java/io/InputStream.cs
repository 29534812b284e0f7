/*
 * Exposes a Java-style byte input stream over one of two sources: a wrapped IInputStream, to which
 * calls are forwarded, or a .NET Stream that is read directly. Each public constructor sets one of
 * the two fields. Each method checks the wrapped stream first and otherwise falls back to the .NET
 * stream. getNetStream lets .NET code read either kind, wrapping this object in an adapter when no
 * .NET stream is held.
 */
using java.lang;

namespace java.io
{
public class InputStream : IInputStream
{
    // Fields
    protected System.IO.Stream NetStream;
    
    protected IInputStream stream;

    bool canAvailable;

    public InputStream(System.IO.Stream netstream)
    {
        if (netstream is javax.microedition.io.StreamBufferAsync)
        {
            NetStream = netstream;
            return;
        }

        try
        {
            // Reading Length throws on streams that cannot report it; only when it succeeds may
            // available() compute the remaining count from Length and Position.
            long length = netstream.Length;
            NetStream = netstream;
            canAvailable = true; // stays true if canseek or canlength
        }
        catch
        {
            // some streams cant seek nor give total length info (http)
            NetStream = netstream;
        }

    }
    public InputStream(IInputStream istr)
    {
        stream = istr;
    }

    public System.IO.Stream getNetStream()
    {
        if (NetStream != null)
        {
            return NetStream;
        }
        return new InputStream2StreamAdapter(this);
    }

    // Constructors
    protected InputStream()
    {
        // no API
    }

    // Methods
    public virtual int available()
    {
        if (stream != null)
        {
            return stream.available();
        }
        if (NetStream is javax.microedition.io.StreamBufferAsync)
        {
            return (int)((javax.microedition.io.StreamBufferAsync)NetStream).Available;
        }

        if (canAvailable)
        {
            return (int)(NetStream.Length - NetStream.Position);
        }
        // A stream whose length could not be read reports 1 here, however much data actually
        // remains.
        return 1;
    }

    public virtual void close()
    {
        if (stream != null)
        {
            stream.close();
        }

        if (NetStream != null)
        {
            NetStream.Close();
            // Clearing the field after closing turns a second close into a no-op for the .NET
            // stream.
            NetStream = null;
        }

    }
    

    public virtual void mark(int readlimit)
    {
        if( stream != null )
        {
            stream.mark(readlimit);
        }
    }
    
    public virtual bool markSupported()
    {
        return stream != null && stream.markSupported();
    }
    
    public virtual int read()
    {
        if( stream != null )
        {
            return stream.read();
        }

        return NetStream.ReadByte();
    }
    
    public virtual int read(byte[] b)
    {
        if (stream != null)
        {
            return stream.read(b);
        }
        return read(b, 0, b.Length);
    }    
    
    public virtual int read(byte[] b, int off, int len)
    {
        if (stream != null)
        {
            return stream.read(b, off, len);
        }
        int r = NetStream.Read(b, off, len);
        // A .NET Read returns 0 at end of stream, and that is mapped to the Java convention of -1.
        if (r == 0)
        {
            return -1;
        }
        return r;
    }
    
    public virtual void reset()
    {
        if( stream != null )
        {
            stream.reset();
        }
        else
        {
            NetStream.Position = 0;
        }
    }

    public virtual long skip(long n)
    {
        if (stream != null)
        {
            return stream.skip(n);
        }
        else
        {
            if (NetStream.CanSeek)
            {
                // seekable
                long pos = NetStream.Position;
                // n is clamped to the bytes left: at position 90 of length 100, a request of 25
                // moves to 100 and returns 10.
                if (pos + n > NetStream.Length)
                {
                    n = NetStream.Length - NetStream.Position;
                }

                NetStream.Position += n;
            }
            else
            {
                // not seekable
                for (int i = 0; i < n; i++)
                {
                    // Streams that cannot seek are advanced by reading and discarding single
                    // bytes, n times.
                    NetStream.ReadByte();
                }
            }
        }
        return n;
    }
}
}

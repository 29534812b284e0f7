/*
 * Writes characters to a Java-style OutputStream by wrapping its .NET stream in a StreamWriter.
 * The StreamWriter uses the named encoding or EncodingHelper.Default. Text is buffered until flush
 * or close.
 */
using System.IO;
using java.util;
using System.impl;

namespace java.io
{
    public class OutputStreamWriter : Writer
    {
		private StreamWriter writer;
		private string encoding;
		private OutputStream outputStream;

        public OutputStreamWriter(OutputStream stream)
        {
			outputStream = stream;
			writer = new StreamWriter(stream.NetStream, EncodingHelper.Default);
        }

        public OutputStreamWriter(OutputStream stream, string encoding)
        {
			outputStream = stream;
			this.encoding = encoding;
			writer = new StreamWriter(stream.NetStream,EncodingHelper.javaToEncoding(encoding));			
        }

        public override void write(string str, int off, int len)
        {
			// len is taken as a character count, not an end index, because Substring(start, length)
			// expects a count.
			writer.Write(str.Substring(off, len)); 
        }

        public override void write(char[] cbuf, int off, int len)
        {
			writer.Write(cbuf, off, len); 
        }

        public override void write(int c)
        {
			writer.Write((char)c);
        }

        public override void write(string str)
        {
			writer.Write(str); 
        }

        public override void flush()
        {
			writer.Flush();            
        }

        public override void close()
        {
            // Flushing first pushes buffered text into the stream before the stream is closed.
            flush();
           
			if (outputStream != null) outputStream.close();
        }

        public virtual string getEncoding()
        {
            // Without an explicit encoding this reports "ISO8859_1".
            if (encoding ==  null)
				return "ISO8859_1";
            return encoding;
        }
    }
}

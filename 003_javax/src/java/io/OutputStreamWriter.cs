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
		private OutputStream outPutStream;

        public OutputStreamWriter(OutputStream p0)
        {
			outPutStream = p0;
			writer = new StreamWriter(p0.NetStream, EncodingHelper.Default);
        }

        public OutputStreamWriter(OutputStream p0, string encoding)
        {
			outPutStream = p0;
			this.encoding = encoding;
			writer = new StreamWriter(p0.NetStream,EncodingHelper.javaToEncoding(encoding));			
        }

        public override void write(string p0, int p1, int p2)
        {
			// p2 is taken as a character count, not an end index, because Substring(start, length)
			// expects a count.
			writer.Write(p0.Substring(p1, p2)); 
        }

        public override void write(char[] p0, int p1, int p2)
        {
			writer.Write(p0, p1, p2); 
        }

        public override void write(int p0)
        {
			writer.Write((char)p0);
        }

        public override void write(string p0)
        {
			writer.Write(p0); 
        }

        public override void flush()
        {
			writer.Flush();            
        }

        public override void close()
        {
            // Flushing first pushes buffered text into the stream before the stream is closed.
            flush();
           
			if (outPutStream != null) outPutStream.close();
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

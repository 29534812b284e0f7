/*
 * Adapts a Java-style InputStream to a character Reader by decoding its .NET stream with a
 * StreamReader. The encoding is ISO-8859-1 unless a name is given. Reads and skip decode through
 * that StreamReader, while mark, reset and close go straight to the underlying InputStream.
 */
using System.IO;
using System.Text;
using System.impl;

namespace java.io {
	public class InputStreamReader : Reader {
		private InputStream stream;
		private System.IO.StreamReader reader;
		private Encoding encoding = Encoding.GetEncoding(28591); // ISO-8859-1
		
		public InputStreamReader(InputStream istr) {
			this.stream = istr;
			this.reader = new StreamReader(istr.getNetStream(), encoding);
		}

		public InputStreamReader(InputStream istr, string encoding_str) {
			this.encoding = EncodingHelper.javaToEncoding(encoding_str);
			this.stream = istr;
			this.reader = new StreamReader(istr.getNetStream(), encoding);
		}
		
		public override void close()
		{
			stream.close();
		}

		public override void mark(int readAheadLimit)
		{
			stream.mark(readAheadLimit);
		}

		public override bool markSupported()
		{
			return stream.markSupported();
		}

		public override int read()
		{
			return reader.Read();
		}

		public override int read(char[] cbuf)
		{
			return read(cbuf, 0, cbuf.Length);
		}

		public override int read(char[] cbuf, int off, int len)
		{			
			int ret = reader.Read(cbuf, off, len);
			// StreamReader signals the end of data with 0, which is mapped to Java's -1; a request
			// with len 0 also returns -1.
			if (ret==0) return -1;
			
			return ret;
		}

		/// <summary>
		/// Always reports ready, whether or not data is waiting.
		/// </summary>
		public override bool ready()
		{
			return true;
		}

		public override void reset()
		{
			stream.reset();
		}

		public override long skip(long n)
		{
			char[] skipped = new char[n];
			return reader.Read(skipped, 0, (int)n);
		}
	}
}

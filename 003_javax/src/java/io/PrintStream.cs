/*
 * Implements Java-style printing over .NET. When the constructor receives a stream, all text goes
 * through a StreamWriter that wraps the stream's NetStream. When it receives null, every overload
 * writes to the console instead. Booleans are always written as lowercase "true" or "false". Raw
 * byte writes flush the writer first, so text and bytes stay in call order.
 */
using System;
using java.lang;

namespace java.io {

	public class PrintStream : FilterOutputStream, Closeable
	{
		/// <summary>
		/// Null means console mode; the constructor sets it once and every write checks it.
		/// </summary>
		private System.IO.StreamWriter writer = null;
		
		public PrintStream (OutputStream stream) : base(stream) {
			if (stream!=null) {
				// The StreamWriter buffers text, so output reaches the stream only on flush, on
				// close or before a raw byte write.
				writer = new System.IO.StreamWriter(stream.NetStream);
			}
		}
		
		
		public virtual void println(bool x) {
			if (writer!=null) {
				// Written as explicit lowercase text, because .NET's own bool formatting prints
				// True or False.
				writer.WriteLine(x ? "true" : "false");
			} else {
				System.Console.WriteLine(x ? "true" : "false");
			}
		}
		
		public virtual void println(char x) {
			if (writer!=null) {
				writer.WriteLine(x);
			} else {
				System.Console.WriteLine(x);
			}
		}
		
		public virtual void println(int x) {
			if (writer!=null) {
				writer.WriteLine(x);
			} else {
				System.Console.WriteLine(x);
			}
		}
		
		public virtual void println() {
			if (writer!=null) {
				writer.WriteLine(); 
			} else {
				System.Console.WriteLine();
			}
		}
		
		public virtual void println(long x) {
			if (writer!=null) {
				writer.WriteLine(x); 
			} else {
				System.Console.WriteLine(x);
			}
		}		
		
		public virtual void println(java.lang.ObjectJava x) {
			if (writer!=null) {
				// Writes the object's ToString text; a null object writes just a line break.
				writer.WriteLine(x);
			} else {
				System.Console.WriteLine(x);
			}
		}
		
		public virtual void println(string x) {
			if (writer!=null) {
				writer.WriteLine(x);
			} else {
				System.Console.WriteLine(x);
			}
		}
		
		public virtual void println(char[] x) {
			if (writer!=null) {
				writer.WriteLine(x);
			} else {
				System.Console.WriteLine(x);
			}
		}
		
		public virtual void println(double x) {
			if (writer!=null) {
				writer.WriteLine(x);
			} else {
				System.Console.WriteLine(x);
			}
		}
		
		public virtual void println(float x) {
			if (writer!=null) {
				writer.WriteLine(x);
			} else {
				System.Console.WriteLine(x);
			}
		}
		
		/// <summary>
		/// Returns this so that calls can be chained.
		/// </summary>
		public virtual PrintStream append(char c) {
			if (writer!=null) {
				writer.Write(c);
			} else {
				System.Console.Write(c);
			}
			return this;
		}
		
		public override void write(byte[] buf, int off, int len) {
			if (writer!=null) {
				// Flushing first keeps earlier buffered text ahead of these raw bytes in the
				// stream.
				writer.Flush();
				writer.BaseStream.Write(buf, off, len);
			} else {
				// In console mode the byte range is decoded as UTF-8 text.
				System.Console.Write(System.Text.Encoding.UTF8.GetString(buf, off, len));
			}
		}		

		public override void write(int b) {
			if (writer!=null) {
				writer.Flush();
				writer.BaseStream.WriteByte((byte)b);
			} else {
				// In console mode the value is cast straight to a char, so 65 prints 'A'.
				System.Console.Write((char)b);
			}
		}		
		
		public virtual void print(int i) {
			if (writer!=null) {
				writer.Write(i);
			} else {
				System.Console.Write(i);
			}
		}
		
		public virtual void print(long l) {
			if (writer!=null) {
				writer.Write(l);
			} else {
				System.Console.Write(l);
			}
		}
		
		public virtual void print(java.lang.ObjectJava obj) {
			if (writer!=null) {
				writer.Write(obj);
			} else {
				System.Console.Write(obj);
			}
		}
		
		public virtual void print(string s) {
			if (writer!=null) {
				writer.Write(s);
			} else {
				System.Console.Write(s);
			}
		}
		
		public virtual void print(float f) {
			if (writer!=null) {
				writer.Write(f);
			} else {
				System.Console.Write(f);
			}
		}
		
		public virtual void print(char[] s) {
			if (writer!=null) {
				writer.Write(s);
			} else {
				System.Console.Write(s);
			}
		}
		
		public virtual void print(bool b) {
			if (writer!=null) {
				writer.Write(b ? "true" : "false");
			} else {
				System.Console.Write(b ? "true" : "false");
			}
		}
		
		public virtual void print(char c) {
			if (writer!=null) {
				writer.Write(c);
			} else {
				System.Console.Write(c);
			}
		}

		public virtual void print(double d) {
			if (writer!=null) {
				writer.Write(d);
			} else {
				System.Console.Write(d);
			}
		}
		
		public override void flush() {
			if (writer!=null) {
				writer.Flush();
			}
		}
		
		public override void close() {
			if (writer!=null) {
				// Closing the StreamWriter also closes the wrapped .NET stream; console mode has
				// nothing to close.
				writer.Close();
			}
		}

		/// <summary>
		/// No error state is ever tracked, so this returns false, and setError has no effect.
		/// </summary>
		public virtual bool checkError() {
			return false;
		}
		
		public virtual void setError() {}
	}
}

using System;
using java.lang;

namespace java.io {

	public class PrintStream : FilterOutputStream, Closeable
	{
		private System.IO.StreamWriter writer = null;
		
		public PrintStream (OutputStream p0) : base(p0) {
			if (p0!=null) {
				writer = new System.IO.StreamWriter(p0.NetStream);
			}
		}
		
		
		public virtual void println(bool p0) {
			if (writer!=null) {
				writer.WriteLine(p0 ? "true" : "false");
			} else {
				System.Console.WriteLine(p0 ? "true" : "false");
			}
		}
		
		public virtual void println(char p0) {
			if (writer!=null) {
				writer.WriteLine(p0);
			} else {
				System.Console.WriteLine(p0);
			}
		}
		
		public virtual void println(int p0) {
			if (writer!=null) {
				writer.WriteLine(p0);
			} else {
				System.Console.WriteLine(p0);
			}
		}
		
		public virtual void println() {
			if (writer!=null) {
				writer.WriteLine(); 
			} else {
				System.Console.WriteLine();
			}
		}
		
		public virtual void println(long p0) {
			if (writer!=null) {
				writer.WriteLine(p0); 
			} else {
				System.Console.WriteLine(p0);
			}
		}		
		
		public virtual void println(java.lang.ObjectJava p0) {
			if (writer!=null) {
				writer.WriteLine(p0);
			} else {
				System.Console.WriteLine(p0);
			}
		}
		
		public virtual void println(string p0) {
			if (writer!=null) {
				writer.WriteLine(p0);
			} else {
				System.Console.WriteLine(p0);
			}
		}
		
		public virtual void println(char[] p0) {
			if (writer!=null) {
				writer.WriteLine(p0);
			} else {
				System.Console.WriteLine(p0);
			}
		}
		
		public virtual void println(double p0) {
			if (writer!=null) {
				writer.WriteLine(p0);
			} else {
				System.Console.WriteLine(p0);
			}
		}
		
		public virtual void println(float p0) {
			if (writer!=null) {
				writer.WriteLine(p0);
			} else {
				System.Console.WriteLine(p0);
			}
		}
		
		public virtual PrintStream append(char p0) {
			if (writer!=null) {
				writer.Write(p0);
			} else {
				System.Console.Write(p0);
			}
			return this;
		}
		
		public override void write(byte[] p0, int p1, int p2) {
			if (writer!=null) {
				writer.Flush();
				writer.BaseStream.Write(p0, p1, p2);
			} else {
				System.Console.Write(System.Text.Encoding.UTF8.GetString(p0, p1, p2));
			}
		}		

		public override void write(int p0) {
			if (writer!=null) {
				writer.Flush();
				writer.BaseStream.WriteByte((byte)p0);
			} else {
				System.Console.Write((char)p0);
			}
		}		
		
		public virtual void print(int p0) {
			if (writer!=null) {
				writer.Write(p0);
			} else {
				System.Console.Write(p0);
			}
		}
		
		public virtual void print(long p0) {
			if (writer!=null) {
				writer.Write(p0);
			} else {
				System.Console.Write(p0);
			}
		}
		
		public virtual void print(java.lang.ObjectJava p0) {
			if (writer!=null) {
				writer.Write(p0);
			} else {
				System.Console.Write(p0);
			}
		}
		
		public virtual void print(string p0) {
			if (writer!=null) {
				writer.Write(p0);
			} else {
				System.Console.Write(p0);
			}
		}
		
		public virtual void print(float p0) {
			if (writer!=null) {
				writer.Write(p0);
			} else {
				System.Console.Write(p0);
			}
		}
		
		public virtual void print(char[] p0) {
			if (writer!=null) {
				writer.Write(p0);
			} else {
				System.Console.Write(p0);
			}
		}
		
		public virtual void print(bool p0) {
			if (writer!=null) {
				writer.Write(p0 ? "true" : "false");
			} else {
				System.Console.Write(p0 ? "true" : "false");
			}
		}
		
		public virtual void print(char p0) {
			if (writer!=null) {
				writer.Write(p0);
			} else {
				System.Console.Write(p0);
			}
		}

		public virtual void print(double p0) {
			if (writer!=null) {
				writer.Write(p0);
			} else {
				System.Console.Write(p0);
			}
		}
		
		public override void flush() {
			if (writer!=null) {
				writer.Flush();
			}
		}
		
		public override void close() {
			if (writer!=null) {
				writer.Close();
			}
		}

		public virtual bool checkError() {
			return false;
		}
		
		public virtual void setError() {}
	}
}

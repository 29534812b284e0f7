/*
 * A PrintStream with no underlying stream; its string print and println overloads and the bare
 * println write directly to the console.
 */
using java.io;

namespace System
{
	public class ConsoleJava : PrintStream
	{
		public ConsoleJava()
			: base(null) {
		}
		
		public override void println(string str)
		{
			Console.WriteLine(str);
		}

		public override void print(string str)
		{
			Console.Write(str);
		}

		public override void println()
		{
			Console.WriteLine();
		}
	
	}
}

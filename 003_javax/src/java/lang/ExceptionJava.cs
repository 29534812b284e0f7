/*
 * A Java-style exception deriving from Throwable. Message removes every "java." from the base
 * text, and ToString returns "class " followed by the type's simple name.
 */
using System;

namespace java.lang
{
	
	/// <summary>
	/// mapping of java.lang.Exception
	/// </summary>
	public class ExceptionJava : Throwable
	{		
		public ExceptionJava(string message) : base(message) {
		}
		
		public ExceptionJava() {
		}
		
		public ExceptionJava(string message, System.Exception reason) : base(message, reason) {
		}
		
		public override string Message
		{
			get {
				return base.Message.Replace("java.","");
			}
		}
		
		public override string ToString ()
		{
			string s = GetType().Name.Replace("java.","");
			return "class "+s;
		}

	}
}

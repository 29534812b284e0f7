using System;

namespace java.lang
{
	public class InterruptedException : System.Exception
	{
		public InterruptedException(string p0) : base(p0) {
		}
		
		public InterruptedException() {
		}
		
		public override string Message {
			get {
				// shut up!
				return "";
			}
			
		}
		
	}
}

/*
 * Derives from System.Exception rather than Throwable, and its Message is empty whatever text the
 * constructor received.
 */
using System;

namespace java.lang
{
	public class InterruptedException : System.Exception
	{
		public InterruptedException(string message) : base(message) {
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

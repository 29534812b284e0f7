/*
 * An XML parsing exception, optionally wrapping an inner exception.
 */
using System;

namespace org.xml.sax
{
	public class SAXException : System.Exception
	{

		public SAXException(string str) : base(str) {
		}
		
		public SAXException(string str, Exception e) : base(str,e) {
		}
	}
}

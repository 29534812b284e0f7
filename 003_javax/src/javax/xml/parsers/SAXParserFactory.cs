/*
 * Factory that only newInstance can create, because its constructor is private. Each newSAXParser
 * call returns a new SAXParserImpl.
 */
namespace javax.xml.parsers
{
	using javax.xml.parsers;
	using org.xml.sax;
	using org.xml.sax.helpers;
	using java.io;
	using java.lang;

	public class SAXParserFactory : java.lang.ObjectJava
	{
		private SAXParserFactory ()
		{
		}

		public static SAXParserFactory newInstance()
		{
			return new SAXParserFactory();
		}

		public SAXParser newSAXParser()
		{
			return new SAXParserImpl();
		}

		public virtual void setNamespaceAware(bool awareness)
		{
		}
	}
}

/*
 * Reads an XML stream (UTF-8 unless it declares another encoding) node by node and replays it as
 * SAX callbacks on a DefaultHandler. The order is startDocument, then startElement, characters and
 * endElement in document order, then endDocument. XML errors arrive as SAXException.
 */
using System;
using java.io;
using javax.microedition.io;
using java.lang;
using System.IO;
using System.Xml;
using org.xml.sax;
using org.xml.sax.helpers;

namespace javax.xml.parsers
{
	public abstract class SAXParser: ObjectJava
	{
		protected SAXParser()
		{
		}

		public abstract void parse(InputStream stream, DefaultHandler handler);
	}

	class SAXParserImpl : SAXParser {
		public override void parse(InputStream stream, DefaultHandler handler) {
			try {
				// Reading the bytes lets the reader follow the document's encoding declaration;
				// without one it reads UTF-8.
				var customReader = new XmlTextReader (stream.getNetStream ());
				// With no resolver, external DTDs and entities are not fetched.
				customReader.XmlResolver = null;
				handler.startDocument ();
				while (customReader.Read ()) {
					if (customReader.NodeType == XmlNodeType.Text || customReader.NodeType == XmlNodeType.CDATA) {
						var chars = customReader.Value.toCharArray ();
						handler.characters (chars, 0, chars.Length);
					} else if (customReader.NodeType == XmlNodeType.Element) {
						// Name and IsEmptyElement are read before moving to the attributes,
						// because that move changes both.
						var name = customReader.Name;
						var empty = customReader.IsEmptyElement;

						var attrib = new AttributesImpl ();
						if (customReader.MoveToFirstAttribute ()) {
							do {
								attrib.addAttribute (customReader.Name, customReader.Value);
							} while (customReader.MoveToNextAttribute ());
						}

						handler.startElement (name, name, name, attrib);
						// A self-closing element such as <a/> has no end node, so its end is
						// reported at once.
						if (empty) {
							handler.endElement (name, name, name);
						}
					} else if (customReader.NodeType == XmlNodeType.EndElement) {
						handler.endElement (customReader.Name, customReader.Name, customReader.Name);
					}
				}

				handler.endDocument ();
			} catch (XmlException e) {
				throw new SAXException (e.Message, e);
			}
        }
    }
}

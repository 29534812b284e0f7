/*
 * Supplies a SAX handler base whose constructor and whose document, element and character
 * callbacks all do nothing, so a parser subclass overrides only the events it needs.
 */
using java.lang;
namespace org.xml.sax.helpers
{
    public class DefaultHandler : ObjectJava, DTDHandler, ContentHandler
    {

        public DefaultHandler()
        {
            
        }

        public virtual void characters(char[] ch, int start, int length)
        {
            
        }

        public virtual void endDocument()
        {
            
        }

        public virtual void endElement(string uri, string localName, string qName)
        {
            
        }

        public virtual void startDocument()
        {
            
        }

        public virtual void startElement(string uri, string localName, string qName, Attributes attributes)
        {
            
        }
    }
}

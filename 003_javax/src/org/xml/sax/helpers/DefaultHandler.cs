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

        public virtual void characters(char[] p0, int p1, int p2)
        {
            
        }

        public virtual void endDocument()
        {
            
        }

        public virtual void endElement(string p0, string p1, string p2)
        {
            
        }

        public virtual void startDocument()
        {
            
        }

        public virtual void startElement(string p0, string p1, string p2, Attributes p3)
        {
            
        }
    }
}

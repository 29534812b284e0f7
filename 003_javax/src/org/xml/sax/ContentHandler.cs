/*
 * Declares parse callbacks: document start and end, element start with its attributes and element
 * end, and character data given as an array slice.
 */
namespace org.xml.sax {
    public interface ContentHandler {
        void characters(char[] ch, int start, int length);
        void endDocument();
        void endElement(string uri, string localName, string qName);
        void startDocument();
        void startElement(string uri, string localName, string qName, Attributes attributes);
    }
}

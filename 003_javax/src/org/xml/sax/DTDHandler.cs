/*
 * An empty SAX DTD handler interface with no members.
 */
namespace org.xml.sax {
    public interface DTDHandler {
    }
}

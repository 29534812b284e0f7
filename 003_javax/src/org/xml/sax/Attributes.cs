/*
 * Declares attribute lookup by qualified name, which returns the value as a string.
 */
namespace org.xml.sax {
    public interface Attributes {
        string getValue(string qName);
    }
}

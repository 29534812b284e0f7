namespace org.xml.sax {
    public interface ContentHandler {
        void characters(char[] p0, int p1, int p2);
        void endDocument();
        void endElement(string p0, string p1, string p2);
        void startDocument();
        void startElement(string p0, string p1, string p2, Attributes p3);
    }
}

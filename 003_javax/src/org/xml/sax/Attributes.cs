namespace org.xml.sax {
    public interface Attributes {
        string getValue(string p0);
    }
}

using java.util;

namespace javax.microedition.pim {
    public interface ContactList : PIMList {
        Contact createContact();
        Contact importContact(Contact p0);
        void removeContact(Contact p0);
    }
}

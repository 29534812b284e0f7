/*
 * Declares a PIM list of contacts that can create, import and remove contacts.
 */
using java.util;

namespace javax.microedition.pim {
    public interface ContactList : PIMList {
        Contact createContact();
        Contact importContact(Contact contact);
        void removeContact(Contact contact);
    }
}

/*
 * Provides a contact list type that satisfies both the PIM base class and the ContactList
 * interface, so converted code compiles and links. Every member throws NotImplementedException.
 * Nothing is stored and no state is kept, so any call, including getName or close, fails at run
 * time.
 */
using System;
using java.io;
using java.util;

namespace javax.microedition.pim
{
    public class ContactListDummy : PIM, ContactList
    {
        /// <summary>
        /// The serial-format members and openPIMList override the PIM base class; the rest
        /// implement ContactList.
        /// </summary>
        public override string[] supportedSerialFormats(int pimListType)
        {
            throw new NotImplementedException();
        }

        public override PIMItem[] fromSerialFormat(InputStream istr, string enc)
        {
            throw new NotImplementedException();
        }

        public override void toSerialFormat(PIMItem item, OutputStream os, string enc, string dataFormat)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Opening a list fails as well, so this type cannot be used to reach any contacts.
        /// </summary>
        public override PIMList openPIMList(int pimListType, int mode)
        {
            throw new NotImplementedException();
        }

        public override PIMList openPIMList(int pimListType, int mode, string name)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Creating, importing and removing contacts all throw, so no contact objects are ever
        /// produced.
        /// </summary>
        public Contact createContact()
        {
            throw new NotImplementedException();
        }

        public Contact importContact(Contact contact)
        {
            throw new NotImplementedException();
        }

        public void removeContact(Contact contact)
        {
            throw new NotImplementedException();
        }

        public string getName()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Even close throws, so callers that close lists in cleanup code must handle
        /// NotImplementedException there.
        /// </summary>
        public void close()
        {
            throw new NotImplementedException();
        }

        public Enumeration items(PIMItem matchingItem)
        {
            throw new NotImplementedException();
        }

        public Enumeration items(string matchingValue)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The item enumerations never return, whether unfiltered, by matching item or string, or
        /// by category.
        /// </summary>
        public Enumeration items()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The category members below throw instead of reporting an empty or unsupported category
        /// set.
        /// </summary>
        public string[] getCategories()
        {
            throw new NotImplementedException();
        }

        public int maxCategories()
        {
            throw new NotImplementedException();
        }

        public Enumeration itemsByCategory(string category)
        {
            throw new NotImplementedException();
        }

        public bool isCategory(string category)
        {
            throw new NotImplementedException();
        }

        public void addCategory(string category)
        {
            throw new NotImplementedException();
        }

        public void deleteCategory(string category, bool deleteUnassignedItems)
        {
            throw new NotImplementedException();
        }

        public void renameCategory(string currentCategory, string newCategory)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Field, attribute and array-element queries throw instead of answering false or returning
        /// empty arrays.
        /// </summary>
        public bool isSupportedField(int field)
        {
            throw new NotImplementedException();
        }

        public int[] getSupportedFields()
        {
            throw new NotImplementedException();
        }

        public bool isSupportedAttribute(int field, int attribute)
        {
            throw new NotImplementedException();
        }

        public int[] getSupportedAttributes(int field)
        {
            throw new NotImplementedException();
        }

        public bool isSupportedArrayElement(int stringArrayField, int arrayElement)
        {
            throw new NotImplementedException();
        }

        public int[] getSupportedArrayElements(int stringArrayField)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Type and label lookups for fields, attributes and array elements throw for every index.
        /// </summary>
        public int getFieldDataType(int field)
        {
            throw new NotImplementedException();
        }

        public string getFieldLabel(int field)
        {
            throw new NotImplementedException();
        }

        public string getAttributeLabel(int attribute)
        {
            throw new NotImplementedException();
        }

        public string getArrayElementLabel(int stringArrayField, int arrayElement)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The size limits throw too, so there is no value to check before adding data.
        /// </summary>
        public int maxValues(int field)
        {
            throw new NotImplementedException();
        }

        public int stringArraySize(int stringArrayField)
        {
            throw new NotImplementedException();
        }
    }
}

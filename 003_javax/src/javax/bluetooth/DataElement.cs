/*
 * Declares a Bluetooth data element type with typed constructors, accessors and list-style child
 * operations, so converted code compiles. Every constructor throws NotImplementedException. No
 * instance can be constructed, including of a subclass, because every base constructor it could
 * chain to throws.
 */
using System;
using java.lang;
using java.util;

namespace javax.bluetooth
{
    public class DataElement : ObjectJava
    {
        public DataElement(int valueType, ObjectJava value)
        {
            throw new NotImplementedException();
        }

        public DataElement(int valueType, long value)
        {
            throw new NotImplementedException();
        }

        public DataElement(int valueType)
        {
            throw new NotImplementedException();
        }

        public DataElement(bool value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The value accessors and the add, insert and remove child operations all throw as well.
        /// </summary>
        public virtual bool getBoolean()
        {
            throw new NotImplementedException();
        }

        public virtual long getLong()
        {
            throw new NotImplementedException();
        }

        public virtual ObjectJava getValue()
        {
            throw new NotImplementedException();
        }

        public virtual void addElement(DataElement element)
        {
            throw new NotImplementedException();
        }

        public virtual int getSize()
        {
            throw new NotImplementedException();
        }

        public virtual void insertElementAt(DataElement element, int index)
        {
            throw new NotImplementedException();
        }

        public virtual bool removeElement(DataElement element)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// getDataType throws too, so no type code is ever reported.
        /// </summary>
        public virtual int getDataType()
        {
            throw new NotImplementedException();
        }
    }
}

/*
 * Record-store exceptions built on java.lang.RuntimeException; RecordStoreNotOpenException derives
 * from RecordStoreException, so a catch of the base type also handles it.
 */
using System;

namespace javax.microedition.rms
{
    public class RecordStoreException : java.lang.RuntimeException
    {
        public RecordStoreException(String message)
            : base(message)
        {}
        public RecordStoreException(){}
    }

    public class RecordStoreNotOpenException : RecordStoreException
    {
        public RecordStoreNotOpenException(string message) : base(message) {}
        public RecordStoreNotOpenException() { }
    }
}

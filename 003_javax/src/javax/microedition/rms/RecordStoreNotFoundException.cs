namespace javax.microedition.rms
{
    /// <summary>
    /// RecordStoreNotFoundException is thrown to indicate that the requested
    /// record store could not be located.
    /// </summary>
    public class RecordStoreNotFoundException : RecordStoreException
    {
        /// <summary>
        /// Constructs a new RecordStoreNotFoundException with the specified
        /// detail message.  A detail message is a String that describes
        /// this particular exception.
        /// </summary>
        /// <param name="message">the detail message</param>
        public RecordStoreNotFoundException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructs a new RecordStoreNotFoundException with no detailed
        /// message.
        /// </summary>
        public RecordStoreNotFoundException()
        {
        }
    }
}

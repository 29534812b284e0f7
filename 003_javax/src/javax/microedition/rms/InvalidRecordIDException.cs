/*
 * A RecordStoreException raised for an invalid record ID, with or without a message.
 */
namespace javax.microedition.rms
{
    /// <summary>
    /// MIDP
    /// </summary>
    public class InvalidRecordIDException : RecordStoreException
	{
    	public InvalidRecordIDException(string message) : base(message) {
		}
    	
    	public InvalidRecordIDException() {
		}
	}
}

using System;

namespace javax.microedition.rms
{
	
	/// <summary>
	/// Exception instantiated when an operation has failed due the lack of free space.
	/// </summary>
	public class RecordStoreFullException : RecordStoreException
	{
		public RecordStoreFullException(string message) : base(message)
		{
			
		}
		
		public RecordStoreFullException()
		{
			
		}
	}
}
